/*
 * Wraps one Unity Touch as an input keyed by fingerId. Touch is a struct held by copy, so the
 * position changes only when SetTouch supplies the new frame's touch.
 */
using UnityEngine;

public class TouchInput : BaseInput  {
    private Touch touch;

    public TouchInput(Touch touch, CameraInputHandler camera)
        : base(touch.position, camera) { 
        this.touch = touch;
    }

    public void SetTouch(Touch newTouch) {
        this.touch = newTouch;
    }

    public override int getId() {
        return touch.fingerId;
    }

    public override UnityEngine.Vector2 GetPosition() {
        return touch.position;
    }
}
