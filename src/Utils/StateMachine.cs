/*
 * Runs the screen flow of a StateCanvas. Start enters the node marked as entry point: it
 * instantiates the node's GameObjects from Resources, hands the machine's dispatcher to every
 * ICommunicant on them before their Start runs, then Creates the conditions of the node's links
 * and hands them the dispatcher too. Every Update follows the first link whose conditions are all
 * valid. State events raised through GlobalEvents are passed on to the dispatcher, so they reach
 * the link conditions as well. Quitting the application disposes all Dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Utils
{
	public class StateMachine : MonoBehaviour
	{
		[SerializeField]
		private StateCanvas stateCanvas;

		private IEventDispatcher eventDispatcher = new EventDispatcher();
		private Dictionary<Type, Action> globalStateEvents = new Dictionary<Type, Action>();
		private List<GameObject> nodeObjects = new List<GameObject>();
		private Node node;

		/// <summary>
		/// The node the machine is in.
		/// </summary>
		public Node CurrentNode
		{
			get
			{
				return node;
			}
		}

		protected void OnEnable()
		{
			// A state event carries no data, so a new instance of its type is passed on.
			foreach (Type type in Reflect.AllTypesFrom<IStateEvent>())
			{
				globalStateEvents[type] = () => eventDispatcher.Invoke(type, Activator.CreateInstance(type));
				GlobalEvents.AddListener(type, globalStateEvents[type]);
			}
		}

		protected void OnDisable()
		{
			foreach (KeyValuePair<Type, Action> entry in globalStateEvents)
			{
				GlobalEvents.RemoveListener(entry.Key, entry.Value);
			}
		}

		protected void Start()
		{
			Enter(stateCanvas.Nodes.First(entry => entry.EntryPoint));
		}

		protected void Update()
		{
			foreach (Link link in node.Links)
			{
				if (link.Conditions.All(condition => condition.IsValid))
				{
					Leave();
					Enter(link.To);
					return;
				}
			}
		}

		protected void OnApplicationQuit()
		{
			Dependencies.Dispose();
		}

		private void Enter(Node next)
		{
			node = next;

			foreach (string path in node.GameObjects)
			{
				GameObject clone = Instantiate(Resources.Load<GameObject>(path));
				nodeObjects.Add(clone);
				// Instantiate has run Awake and OnEnable, Start only comes next frame.
				ICommunicantUtils.RegisterEventDispatcher(eventDispatcher, clone.GetComponentsInChildren<MonoBehaviour>(true));
			}

			foreach (LinkCondition condition in node.Links.SelectMany(link => link.Conditions))
			{
				condition.Create();
				ICommunicantUtils.RegisterEventDispatcher(eventDispatcher, condition);
			}
		}

		private void Leave()
		{
			foreach (LinkCondition condition in node.Links.SelectMany(link => link.Conditions))
			{
				condition.Destroy();
			}

			foreach (GameObject nodeObject in nodeObjects)
			{
				Destroy(nodeObject);
			}

			nodeObjects.Clear();
		}
	}
}
