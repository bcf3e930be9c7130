using UnityEngine;

public class ChangeSpriteOnTouchElement : MonoBehaviour
{
    //Die Wischfläche.
    [SerializeField] private Collider2D collisionArea;
    [SerializeField] private SpriteRenderer spriteRenderer;
    [SerializeField] private Sprite spriteToChangeTo;
    public event OnSpriteChanged onSpriteChanged;

    public Collider2D CollisionArea
    {
        get { return collisionArea; }
    }

    //Reset zaubert im Editor für die entsprechende Nomenklatur
    private void Reset()
    {
        collisionArea = GetComponent<Collider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    //Hier werden die Sprites ausgetauscht.
    public void ChangeSprite()
    {
        spriteRenderer.sprite = spriteToChangeTo;

        if (onSpriteChanged != null)
        {
            onSpriteChanged(this);
        }
    }

    //Delegate wie Callbacks bzw. deren Methoden.
    public delegate void OnSpriteChanged(ChangeSpriteOnTouchElement element);
}
