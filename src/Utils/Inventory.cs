/*
 * Keeps a list of items that stay hidden while stored and hands them out to spawn points.
 * Inventory hides items on Awake and on AddItem, and shows them again on RemoveItem, raising added
 * and removed events. InventorySpawner owns one slot per spawn point, and each Update it fills
 * every empty slot with a random spawnable item taken out of the inventory. ReplaceItem empties a
 * slot so that the next Update refills it. InstantInventorySpawner listens to its own spawn event
 * to move the item to the slot's position and show it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    public class Inventory : MonoBehaviour
    {
        public delegate void OnItemAdded(InventoryItem item);
        /// <summary>
        /// Starting from a no-op delegate keeps Invoke from ever seeing null, even when nothing has
        /// subscribed.
        /// </summary>
        public event OnItemAdded onItemAddedEvent = item => { /* NOP */ };
        
        public delegate void OnItemRemoved(InventoryItem item);
        public event OnItemRemoved onItemRemovedEvent = item => { /* NOP */ };
        
        [SerializeField] private List<InventoryItem> items;
        [SerializeField] private bool dissableOnStart = true;
        
        public IEnumerable<InventoryItem> Items
        {
            get { return this.items; }
        }

        public int ItemCount
        {
            get { return this.items.Count; }
        }

        protected void Awake()
        {
            if ( dissableOnStart )
            {
                foreach ( InventoryItem item in items )
                {
                    item.gameObject.SetActive( false );
                }
            }
        }

        public void AddItem(InventoryItem item)
        {
            // Adding an item that is already present does nothing, so the hook and the event fire
            // once per real addition.
            if (!this.items.Contains(item))
            {
                this.items.Add(item);
                item.gameObject.SetActive(false);
                item.OnAddedToInventory();
                this.onItemAddedEvent.Invoke(item);
            }
        }
        
        public void RemoveItem(InventoryItem item)
        {
            if (this.items.Contains(item))
            {
                this.items.Remove(item);
                item.OnRemovedFromInventory();
                this.onItemRemovedEvent.Invoke(item);
                // The item is shown only after its hook and the listeners have run.
                item.gameObject.SetActive(true);
            }
        }
        
        public bool ContainsItem(InventoryItem item)
        {
            return (this.items.Contains(item));
        }
    }

    public abstract class InventoryItem : MonoBehaviour
    {
        protected InventoryItem() {}
        public virtual void OnAddedToInventory() {}
        public virtual void OnRemovedFromInventory() {}
    }

    public abstract class InventorySpawner : MonoBehaviour
    {
        [SerializeField] protected Inventory inventory;
        [SerializeField] protected Transform[] spawnPoints;

        private Element[] elements;
            
        protected InventorySpawner() {}

        protected virtual void Awake()
        {
            // Slots pair with spawnPoints by index, and their count is fixed at Awake.
            elements = new Element[spawnPoints.Length];
        
            for (int i = 0; i < elements.Length; i++)
            {
                elements[i] = new Element();
                elements[i].location = spawnPoints[i];
            }
        }

        protected virtual void Update()
        {
            // Runs every frame, so a slot emptied by ReplaceItem is refilled on the next Update as
            // long as the inventory still holds a spawnable item.
            foreach (Element element in elements)
            {
                if (element.item == null)
                    this.SpawnItem(element);
            }
        }

        public void ReplaceItem(SpawnableInventoryItem item)
        {
            foreach ( Element element in elements )
            {
                if ( element.item == item )
                {
                    element.item = null;
                    break;
                }
            }
        }

        public delegate void OnItemSpawned(SpawnableInventoryItem item, Transform location);
        public event OnItemSpawned onItemSpawnedEvent = (item, location) => { /* NOP */ };
        
        private void SpawnItem(Element element)
        {
            List<SpawnableInventoryItem> availableItems = this.GenerateAvailableItems();
            if (availableItems.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so with 3 candidates
                // the index is 0, 1 or 2.
                SpawnableInventoryItem newItem = availableItems[UnityEngine.Random.Range(0, availableItems.Count)];
                
                if (newItem != null)
                {
                    element.item = newItem;
                    // Taking the item out of the inventory reactivates it and keeps
                    // GenerateAvailableItems from offering it to another slot.
                    this.inventory.RemoveItem(element.item);
                    newItem.OnSpawned(element.location);
                    this.onItemSpawnedEvent.Invoke(element.item, element.location);
                }
            }
        }
        
        private List<SpawnableInventoryItem> GenerateAvailableItems()
        {
            List<SpawnableInventoryItem> items = new List<SpawnableInventoryItem>();
            foreach (InventoryItem item in inventory.Items)
            {
                // IsSubclassOf excludes the abstract base type itself, so every concrete spawnable
                // item passes and all other items are skipped.
                if (item.GetType().IsSubclassOf(typeof(SpawnableInventoryItem)))
                    items.Add(item as SpawnableInventoryItem);
            }
            
            return items;
        }
        
        private class Element
        {
            public SpawnableInventoryItem item;
            public Transform location;
        }
    }

    public abstract class SpawnableInventoryItem : InventoryItem
    {
        protected SpawnableInventoryItem() {}
        public virtual void OnSpawned(Transform location) {}
    }

    public class InstantInventorySpawner : InventorySpawner
    {
        protected void OnEnable()
        {
            this.onItemSpawnedEvent += OnItemSpawnedEvent;
        }
        
        protected void OnDisable()
        {
            this.onItemSpawnedEvent -= OnItemSpawnedEvent;
        }
        
        /// <summary>
        /// Shows the spawned item and moves it to the spawn point's position.
        /// </summary>
        private void OnItemSpawnedEvent(InventoryItem item, Transform point)
        {
            item.gameObject.SetActive(true);
            item.transform.position = point.position;
        }
    }
}
