/// <summary>
/// Handles each item the base spawner reports, while this component is enabled: it activates the
/// item and moves it onto the spawn point. It then casts the item to MemoryElement and binds the
/// point's GameObject to it as its connected card.
/// </summary>
public class MemoryInventorySpawner : Utils.InventorySpawner
{
    protected void OnEnable()
    {
        onItemSpawnedEvent += OnItemSpawnedEvent;
    }

    protected void OnDisable()
    {
        onItemSpawnedEvent -= OnItemSpawnedEvent;
    }

    private void OnItemSpawnedEvent(Utils.SpawnableInventoryItem item, UnityEngine.Transform point)
    {
        item.gameObject.SetActive(true);
        item.transform.position = point.position;

        var memoryElement = item as Utils.MemoryElement;

        memoryElement.SetConnectedCard(point.gameObject);
    }
}
