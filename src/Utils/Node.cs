/*
 * A state in the graph: it stores its outgoing links, an editor position, a display name, an
 * entry-point flag and the names of the GameObjects tied to the state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class Node : ScriptableObject
	{
		[SerializeField]
		private List<Link> links;
		[SerializeField]
		private Vector2 position;
		[WeakResource(typeof(GameObject))]
		[SerializeField]
		private string[] gameObjects;
		[SerializeField]
		private bool entryPoint;
		[SerializeField]
		private string nodeName = "New Node";

		public IEnumerable<Link> Links
		{
			get
			{
				return links;
			}
		}

		public Vector2 Position
		{
			get
			{
				return position;
			}

			set
			{
				position = value;
			}
		}

		public IEnumerable<string> GameObjects
		{
			get
			{
				return gameObjects;
			}
		}

		public string Name
		{
			get
			{
				return nodeName;
			}
		}

		public bool EntryPoint
		{
			get
			{
				return entryPoint;
			}
		}

		public bool AddLink(Link link)
		{
			// The list is created on first use, so AddLink works on a node that has never had
			// links.
			if (links == null)
			{
				links = new List<Link>();
			}

			// Duplicates are rejected: adding the same link twice returns false and leaves the
			// list unchanged.
			if (links.Contains(link))
			{
				return false;
			}

			links.Add(link);
			return true;
		}

		public bool RemoveLink(Link link)
		{
			// Expects the list to exist, because while links is still null, Contains throws. A
			// link that is not present gives false.
			if (links.Contains(link))
			{
				return links.Remove(link);
			}

			return false;
		}
	}
}
