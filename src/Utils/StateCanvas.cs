/*
 * Holds the nodes that together make up one state graph.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class StateCanvas : ScriptableObject
	{
		[SerializeField]
		private List<Node> nodes;

		public IEnumerable<Node> Nodes
		{
			get
			{
				return nodes;
			}
		}
	}
}
