/*
 * Chooses which spawned jigsaw piece is current. Pieces join a pool as the spawner reports them,
 * and LateUpdate picks one at random whenever none is current. Placing a piece removes it from the
 * pool and clears the choice, so the next LateUpdate picks again. IsCurrent lets other code test
 * an item against that choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class OrderedJigsawSpawner : MonoBehaviour
    {

        [SerializeField]
        private Jigsaw jigsaw;

        [SerializeField]
        private InventorySpawner spawner;

        private List<JigsawElement> available;

	    // Use this for initialization
	    protected void Awake()
	    {
            available = new List<JigsawElement>();
	    }

        protected void OnEnable()
        {
            spawner.onItemSpawnedEvent += OnItemSpawned;
            jigsaw.onElementPlacedEvent += OnElementPlaced;
        }

        protected void OnDisable()
        {
            spawner.onItemSpawnedEvent -= OnItemSpawned;
            jigsaw.onElementPlacedEvent -= OnElementPlaced;
        }

        public JigsawElement Current { get; private set; }

	    protected void LateUpdate()
	    {
	        if (Current == null)
	        {
	            Generate();
	        }
	    }

        public void Generate()
        {
            // With an empty pool, Current stays null and LateUpdate retries every frame.
            if (available.Count > 0)
            {
                Current = available[UnityEngine.Random.Range(0, available.Count)];
            }
        }

        public bool IsCurrent(InventoryItem item)
        {
            return item == Current;
        }

        private void OnItemSpawned(InventoryItem item, Transform point)
        {
            available.Add(item as JigsawElement);
        }

        private void OnElementPlaced(JigsawElement element)
        {
            available.Remove(element);
            Current = null;
        }
    }
}
