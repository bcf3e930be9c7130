/*
 * Keeps one shared instance per requested type in a static dictionary. Get creates the instance
 * with its parameterless constructor on the first request and returns that same object afterwards.
 */
using System;
using System.Collections.Generic;

namespace Utils {
	/// <summary>
	/// Used to gain access to our dependencies
	/// </summary>
	public class Dependencies {
		/// <summary>
		/// Lists all classes in the dependency injection system
		/// </summary>
		private static Dictionary<Type, IDependency> dependencies;

		/// <summary>
		/// Initializes static members
		/// </summary>
		static Dependencies() {
			dependencies = new Dictionary<Type, IDependency>();
		}

		/// <summary>
		/// Disposes all dependencies in the system
		/// </summary>
		public static void Dispose() {
			foreach(KeyValuePair<Type, IDependency> entry in dependencies) { //For each dependency
				entry.Value.Dispose();
			}
		}

		/// <summary>
		/// Gets the dependency of generic T if it exists or creates it if that has not happened yet
		/// </summary>
		/// <typeparam name="T">Generic type of requested class</typeparam>
		/// <returns>Generic class</returns>
		public static T Get<T>() where T : IDependency, new() {
			// Entries are keyed by the exact type argument, so each concrete class gets its own
			// single instance.
			Type type = typeof(T);

			// Example: the first Get<CoroutineRunner>() builds and stores a runner, and every
			// later call returns that one object.
			if(dependencies.ContainsKey(type)) { //If the system already contains the type
				return (T)dependencies[type];
			} else { //If it does not
				IDependency instance = Activator.CreateInstance<T>(); //Creates instance
				dependencies.Add(type, instance); //Adds instance to dependency injection system
				return (T)instance;
			}
		}
	}
}
