using System;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Superclass with generic default functionality for ScriptableObject Manager classes
    /// </summary>
    /// <typeparam name="T">Implementing class type</typeparam>
    public abstract class ScriptableObjectManager<T> : ScriptableObject where T : ScriptableObjectManager<T>
    {
        protected ScriptableObjectManager() { }
        //our (singleton) instance
        private static T instance;
        //property with lazy instantiation
        protected static T Instance
        {
            get
            {

                if (instance == null)
                    instance = Load();
                return instance;
            }
        }

        //last resort way to load the instance
        private static T Load()
        {
            //first, get the class name
            string[] split = typeof(T).ToString().Split('.');
            string className = split[split.Length - 1];

            //next, load it from the resources folder
            var result = Resources.Load(className, typeof(T)) as T;
            if (result == null)
            {
                //somewhat slow, second ditch effort, check all files + subfolders in resources.
                T[] results = Resources.FindObjectsOfTypeAll<T>();
                if (results.Length == 0)
                {
                    throw new Exception("Unable to find a resource of type: " + typeof(T));
                }
                result = results[0];
            }
            return result;
        }
    }
}
