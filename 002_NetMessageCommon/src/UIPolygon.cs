/*
 * Makes a UI image that draws nothing and accepts raycast hits only inside the outline of its
 * PolygonCollider2D. On each raycast check, the collider points are moved to world space, traced
 * with the LineRenderer, and tested with an even-odd crossing count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(PolygonCollider2D))]
public class UIPolygon : Image
{
    protected UIPolygon()
    {
        useLegacyMeshGeneration = true;
    }
    /// <summary>
    /// 自己的碰撞盒.
    /// </summary>
    private PolygonCollider2D _polygon;
    /// <summary>
    /// Fetched once and cached; RequireComponent makes sure the collider exists on the object.
    /// </summary>
    private PolygonCollider2D polygon
    {
        get
        {
            if (_polygon == null)
            {
                _polygon = GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }

    private LineRenderer lineRenderer;
    void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Clearing the mesh leaves the image with no visible geometry, so it serves only as a hit
        // area.
        vh.Clear();
    }

    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        List<Vector2> worldPolyPoints = CalcPolyPointsInWorld(polygon.points);

        // The outline is redrawn on every raycast check, using the same points that are tested.
        DrawLine(worldPolyPoints);

        Vector3 worldPoint;
        if (!RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPoint, eventCamera, out worldPoint))
            return false;
        return ContainsPoint(worldPolyPoints, worldPoint);
    }

    /// <summary>
    /// 点是否在多边形内.
    /// 这里的多边形是扣选区域.多边形构成的区域座标
    /// </summary>
    private bool ContainsPoint(List<Vector2> worldPolyPoints, Vector2 p)
    {
        // j trails i and starts at the last point, so each pass tests edge (j,i), including the
        // closing edge.
        var j = worldPolyPoints.Count - 1;
        var inside = false;
        for (int i = 0; i < worldPolyPoints.Count; j = i++)
        {
            var pi = worldPolyPoints[i];
            var pj = worldPolyPoints[j];
            // The strict and inclusive bounds skip horizontal edges, so the division never gets a
            // zero denominator. For a square (0,0),(2,0),(2,2),(0,2) and the point (1,1), only the
            // edge at x=2 crosses to the right, so there is one toggle and the point is inside.
            if (((pi.y < p.y && p.y <= pj.y) || (pj.y < p.y && p.y <= pi.y)) &&
                (pi.x + (p.y - pi.y) / (pj.y - pi.y) * (pj.x - pi.x) > p.x))
                inside = !inside;
        }
        return inside;
    }


    //--------- 下面都是根据多边形碰撞盒坐标在世界坐标系求出对应的坐标
    /// <summary>
    /// 转换成碰撞盒的世界坐标.
    /// 多边形碰撞从面板转换成世界坐标
    /// </summary>
    private List<Vector2> CalcPolyPointsInWorld(Vector2[] localPolyPoints)
    {
        var worldPolyPoints = new List<Vector2>();

        float scaleX = gameObject.transform.lossyScale.x;
        float scaleY = gameObject.transform.lossyScale.y;
        for (var i = 0; i < localPolyPoints.Length; ++i)
        {

            var pi = localPolyPoints[i];
            var p = new Vector2();
            // Only translation and lossy scale are applied. For example, position (100,50) with
            // scale 2 maps the local point (10,-5) to (120,40).
            p.x = (transform.position.x + pi.x * scaleX);
            p.y = (transform.position.y + pi.y * scaleY);
            worldPolyPoints.Add(p);
        }
        return worldPolyPoints;
    }

    private void DrawLine(List<Vector2> worldPolyPoints)
    {
        // The vertex count is set first so that every SetPosition index below is in range.
        lineRenderer.SetVertexCount(worldPolyPoints.Count);
        for (int i = 0; i < worldPolyPoints.Count; i++)
        {
            float a = worldPolyPoints[i].x;
            float b = worldPolyPoints[i].y;
            Vector3 position = new Vector3(a, b, 0);
            lineRenderer.SetPosition(i, position);
        }
    }


}
