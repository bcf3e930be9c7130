/*
 * Drives Draggable and its add-ons with simulated touches and checks where the pieces end up. Each
 * test places boxes at world points and attaches components through Add, with their serialized
 * fields already set. It runs one frame so they start, then feeds touch phases one frame at a time
 * and reads positions and the IsDragging and IsLocked flags. A piece closes in on the finger over
 * repeated Moved frames, so the follow checks allow 0.05 of slack.
 */
using UnityEngine;
using Utils;
using Xunit;

public class DragTests : EngineTest
{
    [Fact]
    public void DraggableFollowsTheFingerAndHopsBackToItsStart()
    {
        var piece = Box("Piece", 0, 0);
        var shelf = new GameObject("Shelf");
        shelf.transform.position = new Vector3(1, 1, 0);
        // SetParent keeps the world position, so the piece stays at the origin (local -1, -1). The
        // start it hops back to is therefore the world origin, not the shelf.
        piece.transform.SetParent(shelf.transform);
        var draggable = Add<Draggable>(piece, ("tapArea", piece.GetComponent<BoxCollider2D>()), ("convertToWorldPoint", true), ("returnToStart", true), ("hopHeight", 1f));
        Host.Frame();

        // A bare tap over the piece leaves it unlocked. Only the release that ends a drag locks
        // it.
        Host.Tap(ScreenAt(0, 0));
        Host.Frame();
        Assert.False(draggable.IsLocked);

        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        Assert.True(draggable.IsDragging);
        // Thirty Moved frames at one point are enough for the piece to come within 0.05 of (3, 2).
        for (int i = 0; i < 30; i++)
        {
            Host.Touch(ScreenAt(3, 2), TouchPhase.Moved);
            Host.Frame();
        }
        Assert.InRange(Vector3.Distance(piece.transform.position, new Vector3(3, 2, 0)), 0, 0.05f);

        Host.Touch(ScreenAt(3, 2), TouchPhase.Ended);
        Host.Frame();
        Assert.False(draggable.IsDragging);
        // With returnToStart set, the release locks the piece while it hops home. After 1.5
        // seconds it is exactly at the origin and unlocked.
        Assert.True(draggable.IsLocked);

        Host.Run(1.5f);
        Assert.Equal(Vector3.zero, piece.transform.position);
        Assert.False(draggable.IsLocked);
    }

    [Fact]
    public void DraggingAPieceOntoItsTargetSwapsItsSpriteAndFinishesIt()
    {
        Sprite idle = Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), new Vector2(0.5f, 0.5f));
        Sprite held = Sprite.Create(new Texture2D(10, 10), new Rect(0, 0, 10, 10), new Vector2(0.5f, 0.5f));
        var target = new GameObject("Target");
        target.transform.position = new Vector3(3, 0, 0);
        var done = new GameObject("Done");
        done.SetActive(false);
        var piece = Box("Piece", 0, 0);
        var renderer = piece.AddComponent<SpriteRenderer>();
        renderer.sprite = idle;
        var draggable = Add<Draggable>(piece, ("tapArea", piece.GetComponent<BoxCollider2D>()), ("convertToWorldPoint", true));
        Add<ChangeSpriteOnDragg>(piece, ("draggable", draggable), ("spriteRenderer", renderer), ("spriteToChangeTo", held));
        var finish = Add<DragToFinish>(piece, ("draggable", draggable), ("target", target.transform), ("maxDistanceFromTarget", 0.5f),
            ("objectToActivate", done), ("disableThisOnComplete", true), ("resetDraggableOnComplete", true));
        DragToFinish finished = null;
        finish.onDragToFinish += item => finished = item;
        Host.Frame();

        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        // (1, 0) is 2 units from the target at (3, 0), well past maxDistanceFromTarget 0.5. The
        // drag swaps the sprite but does not finish.
        Host.Touch(ScreenAt(1, 0), TouchPhase.Moved);
        Host.Frame();
        Assert.Same(held, renderer.sprite);
        Assert.Null(finished);

        for (int i = 0; i < 30; i++)
        {
            Host.Touch(ScreenAt(3, 0), TouchPhase.Moved);
            Host.Frame();
        }
        // Reaching the target fires onDragToFinish with the component itself and activates Done.
        // The component disables itself, and resetDraggableOnComplete ends the drag, which
        // restores the idle sprite.
        Assert.Same(finish, finished);
        Assert.True(done.activeSelf);
        Assert.False(finish.enabled);
        Assert.False(draggable.IsDragging);
        Assert.Same(idle, renderer.sprite);
    }

    [Fact]
    public void OnlyOneDraggableFollowsTheFingerAndAClampedOneStaysInItsBox()
    {
        var clamped = Box("Clamped", 0, 0);
        var first = Add<Draggable>(clamped, ("tapArea", clamped.GetComponent<BoxCollider2D>()), ("convertToWorldPoint", true),
            ("isClamped", true), ("minClamp", new Vector2(-1, -1)), ("maxClamp", new Vector2(1, 1)));
        var free = Box("Free", 0, 0);
        var second = Add<Draggable>(free, ("tapArea", free.GetComponent<BoxCollider2D>()), ("convertToWorldPoint", true));
        Host.Frame();

        // Both boxes sit at the origin, yet one drag moves only the clamped box. It stops at
        // maxClamp (1, 1) instead of (4, 3).
        Host.Drag(ScreenAt(0, 0), ScreenAt(4, 3), 30);
        Assert.Equal(new Vector3(1, 1, 0), clamped.transform.position);
        Assert.Equal(Vector3.zero, free.transform.position);

        // The clamped box now spans 0.5 to 1.5 on each axis, so a touch at the origin reaches only
        // the free box.
        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        for (int i = 0; i < 30; i++)
        {
            Host.Touch(ScreenAt(-4, -3), TouchPhase.Moved);
            Host.Frame();
        }
        Assert.InRange(Vector3.Distance(free.transform.position, new Vector3(-4, -3, 0)), 0, 0.05f);
        Assert.Equal(new Vector3(1, 1, 0), clamped.transform.position);
    }
}
