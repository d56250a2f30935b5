/*
 * Replaces an Image's mesh with a full or partial filled circle or a ring, and limits clicks to
 * that shape. ModifyMesh rebuilds the vertices around the rect's pivot and saves the rim points in
 * outerVertices and, for rings, innerVertices. IsRaycastLocationValid then runs an even-odd
 * ray-crossing test against those saved points. Awake must run first, because the lists and the
 * Image reference are created there. Update keeps thickness within half the rect width.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

/// <summary>  
/// 圆形蒙版 和 圆环
/// </summary>  
[AddComponentMenu("UI/Custom/CircleMask")]
[RequireComponent(typeof(Image))]
public class CircleMask : BaseMeshEffect, ICanvasRaycastFilter
{
    protected Image image;
    /// <summary>
    /// Rim points from the last ModifyMesh, kept for hit-testing; innerVertices stays empty in fill
    /// mode, so the test then uses only the outer rim.
    /// </summary>
    private List<Vector3> innerVertices, outerVertices;

    [Tooltip("圆形或扇形填充比例")]
    [Range(0,1)]
    public float fillPercent = 1;
    [Tooltip("是否填充圆形")]
    public bool fill = true;
    /// <summary>
    /// Subtracted from the outer radius to get the inner one; ignored when fill is true.
    /// </summary>
    [Tooltip("圆环宽度")]
    public float thickness = 5.0f;

    /// <summary>
    /// Steps in a full turn; 30 gives 12-degree steps.
    /// </summary>
    [Tooltip("圆形")]
    [Range(3, 100)]
    public int segements = 30;

    private void Awake()
    {
        innerVertices = new List<Vector3>();
        outerVertices = new List<Vector3>();

        image = GetComponent<Image>();
    }

    private void Update()
    {
        // Clamped to the range 0 to half the rect width every frame, so with pivot.x at 0.5 the
        // inner radius cannot go negative.
        thickness = Mathf.Clamp(thickness, 0, image.rectTransform.rect.width / 2);
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        // All three buffers are cleared so the mesh and the hit-test points describe only this
        // pass.
        vh.Clear();
        innerVertices.Clear();
        outerVertices.Clear();

        //角度增量
        float deltaAngle = 2 * Mathf.PI / (segements);

        // Truncated: 30 segments give 15 at 0.5 and 16 at 0.55.
        int count = (int)(segements * fillPercent);

        //半径
        float width = image.rectTransform.rect.width;
        float height = image.rectTransform.rect.height;

        // Radius uses only pivot.x times width, and height only affects UV scale; a 100-wide rect
        // with pivot 0.5 gives 50.
        float outerRadius = image.rectTransform.pivot.x * width;
        float innerRadius = image.rectTransform.pivot.x * width - thickness;

        //uv缩放比
        Vector4 uv = (image.overrideSprite != null) ? DataUtility.GetOuterUV(image.overrideSprite) : Vector4.zero;
        // Puts the pivot at the UV centre: with UVs (0,0,1,1) and width 100 the scale is 0.01, so
        // a rim point at x = 50 gets u = 1. Without a sprite all UVs are zero.
        float uvCenterX = (uv.x + uv.z) * 0.5f;
        float uvCenterY = (uv.y + uv.w) * 0.5f;
        float uvScaleX = (uv.z - uv.x) / width;
        float uvScaleY = (uv.w - uv.y) / height;

        float currentAngle = 0;
        UIVertex vert;

        if (fill)
        {
            // Vertex 0 is the centre; rim vertices follow at indices 1 to count.
            Vector2 pos = Vector2.zero;

            // 填充圆形
            int iCount = count + 1;

            vert = new UIVertex();
            vert.color = image.color;
            vert.position = pos;
            vert.uv0 = new Vector2(pos.x * uvScaleX + uvCenterX, pos.y * uvScaleY + uvCenterY);
            vh.AddVert(vert);

            for (int i = 1; i < iCount; i++)
            {
                float cos = Mathf.Cos(currentAngle);
                float sin = Mathf.Sin(currentAngle);

                pos = new Vector2(cos * outerRadius, sin * outerRadius);

                // The angle advances after the point is placed, so rim vertices sit at 0, delta,
                // up to (count-1) times delta.
                currentAngle += deltaAngle;

                vert = new UIVertex();
                vert.color = image.color;
                vert.position = pos;
                vert.uv0 = new Vector2(pos.x * uvScaleX + uvCenterX, pos.y * uvScaleY + uvCenterY);
                vh.AddVert(vert);

                outerVertices.Add(pos);
            }

            int iTriangleCount = count * 3;

            // Fans count-1 wedges of (vIdx, centre, vIdx+1). With 30 segments at 0.5 there are 15
            // rim vertices and 14 wedges, spanning 14 of the 30 steps. Only an exact fill of 1
            // adds the wedge back to vertex 1.
            for (int i = 0, vIdx = 1; i < iTriangleCount - 3; i += 3, vIdx++)
            {
                vh.AddTriangle(vIdx, 0, vIdx + 1);
            }

            // 最后1个三角形
            if (fillPercent == 1)
                vh.AddTriangle(iCount - 1, 0, 1);
        }
        else
        {
            // Vertices interleave, with even indices on the inner circle and odd ones on the
            // outer, two per angle.
            int iCount = count * 2;

            for (int i = 0; i < iCount; i += 2)
            {
                float cos = Mathf.Cos(currentAngle);
                float sin = Mathf.Sin(currentAngle);
                currentAngle += deltaAngle;

                // 内圆
                Vector2 pos = new Vector3(cos * innerRadius, sin * innerRadius);
                vert = new UIVertex();
                vert.color = image.color;
                vert.position = pos;
                vert.uv0 = new Vector2(pos.x * uvScaleX + uvCenterX, pos.y * uvScaleY + uvCenterY);
                vh.AddVert(vert);

                innerVertices.Add(pos);

                // 外圆
                pos = new Vector3(cos * outerRadius, sin * outerRadius);
                vert = new UIVertex();
                vert.color = image.color;
                vert.position = pos;
                vert.uv0 = new Vector2(pos.x * uvScaleX + uvCenterX, pos.y * uvScaleY + uvCenterY);
                vh.AddVert(vert);

                outerVertices.Add(pos);
            }

            int iTriangleCount = count * 3 * 2;

            // Each step joins the pair at vIdx to the next pair with two triangles, giving count-1
            // quads.
            for (int i = 0, vIdx = 0; i < iTriangleCount - 6; i += 6, vIdx += 2)
            {
                vh.AddTriangle(vIdx + 1, vIdx + 0, vIdx + 3);
                vh.AddTriangle(vIdx + 0, vIdx + 2, vIdx + 3);
            }

            // 最后2个三角形
            if (fillPercent == 1)
            {
                // Joins the last inner/outer pair to the first pair, closing the ring.
                vh.AddTriangle(iCount - 1, iCount - 2, 1);
                vh.AddTriangle(iCount - 2, 0, 1);
            }
        }
    }

    #region 重写点击区域方法

    public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        Sprite overrideSprite = image.overrideSprite;
        if (overrideSprite == null)
        {
            // With no sprite the whole rect takes clicks, whatever the shape.
            return true;
        }

        Vector2 localPoint;
        // The local point is relative to the pivot, the same space as the stored mesh positions.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(image.rectTransform, screenPoint, eventCamera, out localPoint);
        return Contains(localPoint, outerVertices, innerVertices);
    }

    /// <summary>
    /// 射线算法---点在多边形内
    /// </summary>
    /// <param name="p">点</param>
    /// <param name="outerVertices">外圆顶点集合</param>
    /// <param name="innerVertices">内圆顶点集合</param>
    bool Contains(Vector2 p, List<Vector3> outerVertices, List<Vector3> innerVertices)
    {
        // A point in the ring's hole crosses both rims an odd number of times, so the sum is even
        // and it misses. Before any mesh is built both lists are empty, the sum stays 0 and every
        // point misses.
        var iCrossNumber = 0;
        RayCrossing(p, innerVertices, ref iCrossNumber);
        RayCrossing(p, outerVertices, ref iCrossNumber);
        return (iCrossNumber & 1) == 1;
    }

    void RayCrossing(Vector2 p, List<Vector3> vertices, ref int crossNumber)
    {
        // The modulo closes each polygon, so a partial fill is closed by the chord from the last
        // rim point back to the first. An empty list skips the loop.
        for (int i = 0, j = vertices.Count; i < j; i++)
        {
            var v1 = vertices[i];
            var v2 = vertices[(i + 1) % j];

            // The half-open test counts an edge only when it straddles p.y, so a vertex on the ray
            // is counted once and horizontal edges never reach the division.
            if (((v1.y <= p.y) && (v2.y > p.y))
                || ((v1.y > p.y) && (v2.y <= p.y)))
            {
                // Counts a crossing when the edge meets the horizontal line through p to the right
                // of p.
                if (p.x < v1.x + (p.y - v1.y) / (v2.y - v1.y) * (v2.x - v1.x))
                    ++crossNumber;
            }
        }
    }

    #endregion
}
