/*
 * Sizes a floor platform built from Center, Left and Right children, making its width constWidth
 * times count. ReSet moves the floor and resizes it at runtime, and OnValidate resizes it in the
 * editor whenever count changes.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FloorEdit : MonoBehaviour
{
    [SerializeField] Transform center;
    [SerializeField] Transform left;
    [SerializeField] Transform right;

    [SerializeField] UISprite sprite;
    [SerializeField] BoxCollider2D box;
    [SerializeField] BoxCollider2D end;

    [Range(1, 8)][SerializeField] int count = 1;
    [SerializeField] int preCount = 0;

    [SerializeField] float setWidth;

    [SerializeField] float constWidth = 100f;

	void Start ()
    {
        center = this.transform.FindChild("Center");
        left = this.transform.FindChild("Left");
        right = this.transform.FindChild("Right");

        sprite = center.GetComponent<UISprite>();
        box = center.GetComponent<BoxCollider2D>();
    }

    public void ReSet(int size, float x, float y)
    {               
        count = size;

        transform.localPositionXY(x, y);

        SetSize();
    }

    void SetSize()
    {
        // With the default constWidth of 100 and count 3, the width is 300 and endX is 290, which
        // places the right cap and the end collider 10 units inside the edge.
        setWidth = constWidth * count;

        float endX = setWidth - 10f;

        sprite.width = (int)setWidth;
        box.size = new Vector2(setWidth, 20f);
        box.offset = new Vector2(setWidth / 2f, 30f);

        end.offset = new Vector2(endX, -300f);

        right.localPositionX(endX);
    }

    void OnValidate()
    {
        // preCount remembers the last count applied, so inspector edits to other fields skip the
        // resize.
        if (count != preCount)
        {
            SetSize();
            preCount = count;
        }
    }
}
