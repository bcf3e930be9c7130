/*
 * A directed edge of the state graph from one Node to another, carrying the conditions attached to
 * it. conditions starts as an empty array, so Conditions can be enumerated before anything is
 * assigned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
	public class Link : ScriptableObject
	{
		[SerializeField]
		private Node from;
		[SerializeField]
		private Node to;
		[SerializeField]
		private LinkCondition[] conditions = new LinkCondition[0];

		public Node From
		{
			get
			{
				return from;
			}

			set
			{
				from = value;
			}
		}

		public Node To
		{
			get
			{
				return to;
			}

			set
			{
				to = value;
			}
		}

		public IEnumerable<LinkCondition> Conditions
		{
			get
			{
				return conditions;
			}
		}
	}
}
