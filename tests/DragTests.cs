using UnityEngine;
using Utils;
using Xunit;

public class DragTests : EngineTest
{
    [Fact]
    public void DraggableFollowsTheFingerAndHopsBackToItsStart()
    {
        var piece = Box("Piece", 0, 0);
        var draggable = Add<Draggable>(piece, ("tapArea", piece.GetComponent<BoxCollider2D>()), ("convertToWorldPoint", true), ("returnToStart", true), ("hopHeight", 1f));
        Host.Frame();

        Host.Touch(ScreenAt(0, 0), TouchPhase.Began);
        Host.Frame();
        Assert.True(draggable.IsDragging);
        for (int i = 0; i < 30; i++)
        {
            Host.Touch(ScreenAt(3, 2), TouchPhase.Moved);
            Host.Frame();
        }
        Assert.InRange(Vector3.Distance(piece.transform.position, new Vector3(3, 2, 0)), 0, 0.05f);

        Host.Touch(ScreenAt(3, 2), TouchPhase.Ended);
        Host.Frame();
        Assert.False(draggable.IsDragging);
        Assert.True(draggable.IsLocked);

        Host.Run(1.5f);
        Assert.Equal(Vector3.zero, piece.transform.position);
        Assert.False(draggable.IsLocked);
    }
}
