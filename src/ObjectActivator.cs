/*
 * Listens on a LocalEvents channel for AnimationStopEvent while enabled. When the "IntroCompleted"
 * key arrives, it activates the listed objects and passes each JigsawElement its spawn transform.
 */
using UnityEngine.Events;

using UnityEngine.UI;
using UnityEngine;
using Utils;


	public class ObjectActivator : MonoBehaviour
{

    [SerializeField] private LocalEvents ActivateSendEvent;

    [SerializeField] private GameObject[] objectsToActivate;
    [SerializeField] private JigsawElement[] elements;
    [SerializeField] private Transform[] activatePositions;

    #region MonoBehaviour
    protected void OnEnable()
    {
        ActivateSendEvent.AddListener<AnimationStopEvent>(AnimationStopEvents);
        Debug.Log("enabled");
    }
    protected void OnDisable()
    {
        // Removing the listener on disable keeps a disabled activator from reacting to events.
        ActivateSendEvent.RemoveListener<AnimationStopEvent>(AnimationStopEvents);
        Debug.Log("disabled");
    }
    #endregion
    private void AnimationStopEvents(AnimationStopEvent evt)
    {
        Debug.Log(evt);
        switch (evt.Key)
        {
            case "IntroCompleted":
                ActivateObjects();
            break;
        }
    }
    private void ActivateObjects()
    {
        for (int i = 0; i < objectsToActivate.Length; i++)
        {
            objectsToActivate[i].SetActive(true);
        }
        for (int i = 0; i < elements.Length; i++)
        {
            // Elements are paired with objects by index, so objectsToActivate must be at least as
            // long as elements.
            elements[i].OnSpawned(objectsToActivate[i].transform);
        }
    }
}
