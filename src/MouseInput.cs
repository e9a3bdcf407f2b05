/*
 * Wraps the mouse as an input with a caller-given id. The base gets the position at construction,
 * while GetPosition reads the live mouse position on each call.
 */
using UnityEngine;

public class MouseInput : BaseInput  {
    private int id;

    public MouseInput(int id, CameraInputHandler camera)
        : base(new Vector2(Input.mousePosition.x, Input.mousePosition.y), camera) {
            this.id = id;
    }

    public override int getId() {
        return id;
    }

    public override UnityEngine.Vector2 GetPosition() {
            return new Vector2(Input.mousePosition.x, Input.mousePosition.y);       
    }
}
