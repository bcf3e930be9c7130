/*
 * When the configured Jigsaw reports a placed element, each entry of objectsToActivate whose index
 * matches that element in jigsawElements is set to the enable flag. The two arrays pair by index.
 */
using UnityEngine;
using Utils;
using Random = UnityEngine.Random;


public class JiggsawEnableOnLock : MonoBehaviour
{
    [SerializeField] Jigsaw jigsaw;
    [SerializeField] JigsawElement[] jigsawElements;
    [SerializeField] GameObject[] objectsToActivate;
    [SerializeField] bool enable;

    void Reset()
    {
        jigsaw = GetComponent<Jigsaw>();
    }

    void Start()
    {
        jigsaw.onElementPlacedEvent += OnJigsawElementLocked;
    }

    private void OnJigsawElementLocked(JigsawElement element)
    {
        for (int i = 0; i < jigsawElements.Length; i++)
        {
            if (jigsawElements[i] == element)
            {
                objectsToActivate[i].SetActive(enable);
            }
        }
    }
}
