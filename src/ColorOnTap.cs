/*
 * Tints a group of sprites and Spine skeletons while the current tap lies inside the tap area, and
 * restores them once it leaves. Update reads the tap position in world or UI space and asks
 * TapUtils whether it hits tapArea. The colorChanged flag means the colour changes only when the
 * tap moves in or out, not on every frame.
 */
using UnityEngine;
using Utils;
using Color = UnityEngine.Color;

public class ColorOnTap : Tap
{
    [SerializeField] private Color tapColor = new Color(0.5f,0.5f,0.5f,1f);
    private Color baseColor;
    [SerializeField]private SpriteRenderer[] sprtRenderer;
    [SerializeField] private SkeletonAnimation[] skeletons;
    private bool colorChanged;
    
    protected override void Reset()
    {
        base.Reset();
        // Collects renderers from the parent downward, so the parent, this object's siblings and
        // their children are tinted too.
        sprtRenderer = transform.parent.GetComponentsInChildren<SpriteRenderer>();
        skeletons = transform.parent.GetComponentsInChildren<SkeletonAnimation>();
    }

    private void Awake()
    {
        // The restore colour is plain white, not whatever colour the sprites had before.
        baseColor = Color.white;
    }

    protected override void Update()
    {
        base.Update();
        
        Vector2 tapWorldPosition;

        if (convertToWorldPoint)
        {
            tapWorldPosition = TapUtils.GetWorldTapPosition();
        }
        else
        {
            tapWorldPosition = TapUtils.GetUITapPosition();
        }
        
        // Example: when the tap enters, the second branch tints and sets the flag; while it stays
        // inside, neither branch runs; when it leaves, the first branch runs once.
        if (!TapUtils.OnTap(tapArea.bounds, tapWorldPosition) && colorChanged)
        {
            ChangeBackToNormal();
        }
        else if (TapUtils.OnTap(tapArea.bounds, tapWorldPosition) && !colorChanged)
        {
            ChangeToTapColor();
        }
    }
    protected void ChangeToTapColor()
    {
        if (sprtRenderer != null)
        {
            for (int i = 0; i < sprtRenderer.Length; i++)
            {
                if (sprtRenderer[i] != null)
                {
                    sprtRenderer[i].color = tapColor;
                }
            }
        }

        if (skeletons != null)
        {
            foreach (var t in skeletons)
            {
                // The skeleton tint is a fixed mid-grey and does not follow tapColor.
                t.Skeleton.r = 0.5f;
                t.Skeleton.g = 0.5f;
                t.Skeleton.b = 0.5f;
                t.Skeleton.a = 1f;
            }
        }
        colorChanged = true;
    }

    protected void ChangeBackToNormal()
    {
        if (sprtRenderer != null)
        {
            for (int i = 0; i < sprtRenderer.Length; i++)
            {
                if (sprtRenderer[i] != null)
                {
                    sprtRenderer[i].color = baseColor;
                }
            }
        }

        if (skeletons != null)
        {
            foreach (var t in skeletons)
            {
                t.Skeleton.r = 1f;
                t.Skeleton.g = 1f;
                t.Skeleton.b = 1f;
                t.Skeleton.a = 1f;
            }
        }
        colorChanged = false;
    }
}
