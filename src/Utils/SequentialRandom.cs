using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Random object sequentially without duplication.
    /// </summary>
    /// <typeparam name="T">UnityEngine.Object only due to Component's fake-null check.</typeparam>
    public class SequentialRandom<T> where T : class
    {
        /// <summary>
        /// Keep track of returned elements to avoid duplication.
        /// </summary>
        private List<T> currentOrder;

        /// <summary>
        /// Full list of elements to pick from, each one once.
        /// </summary>
        private List<T> elements;

        /// <summary>
        /// Constructors.
        /// </summary>
        /// <param name="elements">Any IEnumerable.</param>
        public SequentialRandom(IEnumerable<T> elements)
        {
            currentOrder = new List<T>();
            this.elements = new List<T>(elements.Distinct());

            if (this.elements.Count <= 0)
            {
                Debug.LogError("[SequentialRandom] No elements received.");
            }
        }

        /// <summary>
        /// Clear the order of returned objects.
        /// </summary>
        public void Reset()
        {
            currentOrder.Clear();
        }

        /// <summary>
        /// Gets an element from the elements list without repeating.
        /// </summary>
        /// <returns>Element from elements list.</returns>
        public T GetNext()
        {
            T result = null;
			
			if (currentOrder.Count >= elements.Count)
			{
                if (elements.Count > 1)
                {
                    do
                    {
                        result = elements[Random.Range(0, elements.Count)];
                    } while (currentOrder[currentOrder.Count - 1] == result);
                }
                else if (elements.Count > 0)
                {
                    result = elements[Random.Range(0, elements.Count)];
                }
                else
                {
                    throw new System.InvalidOperationException("[SequentialRandom] No elements received.");
                }
				
				currentOrder.Clear();
				currentOrder.Add(result);
			}
			else
			{
                result = null;

                while (result == null)
                {
                    result = elements[Random.Range(0, elements.Count)];
					
					if (currentOrder.Contains(result))
					{
                        result = null;
					}
					else
					{
						currentOrder.Add(result);
						break;
					}
                }
			}
			
            return result;
        }
    }
}
