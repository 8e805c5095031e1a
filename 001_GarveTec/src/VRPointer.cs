/*
 * Points a VR controller at world-space UI. Each frame, unless ShowLine reports an object in use
 * or a drop, VRPointer.Process raycasts along the ShowLine controller pose. It passes the hits
 * through a fixed chain of watchers that share one persistent PointerEventData, then writes the
 * hit point and hit object back to ShowLine. WorldCanvasRaycast supplies hits for one canvas: it
 * cuts the ray at the first physics collider, intersects the ray with each graphic's plane and
 * orders the hits topmost first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VRPointer : MonoBehaviour
{
    /// <summary>
    /// Each watcher gets the shared pointer data and this frame's hits. Any change it makes to the
    /// pointer data is seen by the watchers that run after it.
    /// </summary>
    public interface IWatcher
    {
        void Process(PointerEventData pointData, List<RaycastResult> raycastResults);
    }

    /// <summary>
    /// This is looked up on every access, so VRPointer must sit on the same GameObject as the
    /// EventSystem.
    /// </summary>
    private EventSystem m_eventSystem
    {
        get { return GetComponent<EventSystem>(); }
    }

    private PointerEventData m_pointerData;

    /// <summary> 监测器 </summary>
    private IWatcher[] __watchers;
    private IWatcher[] m_watchers
    {
        get
        {
            if (__watchers == null)
            {
                // Order matters: enter/exit runs first, so pointerEnter and the current raycast
                // are already updated when the later watchers run.
                __watchers = new IWatcher[]
                {
                    new UI_EnterExit(),
                    new UI_SelectDeslect(GetSelectedObject, NewObjectSelected),
                    new UI_DownUpClick(),
                    new UI_Drag(),
                    new UI_Scroll()
                };
            }
            return __watchers;
        }
    }

    public void Process()
    {
        // While ShowLine has an object in use or is dropping, the whole frame is skipped: no
        // events fire, and the ShowLine UI fields keep their last values.
        if (ShowLine.UseObj != null || ShowLine.Droping)
            return;

        if (m_pointerData == null)
            m_pointerData = new PointerEventData(m_eventSystem);

        List<RaycastResult> raycastResults = RaycastAll(ref m_pointerData);

        foreach (IWatcher watcher in m_watchers)
        {
            watcher.Process(m_pointerData, raycastResults);
        }

        if (raycastResults.Count > 0)
        {
            if (ShowLine.UseObj == null)
                ShowLine.IsVRUI = true;
            // This is the raycaster's nearest hit, unless UI_EnterExit replaced it with the hit
            // whose hierarchy took the enter event.
            RaycastResult current = m_pointerData.pointerCurrentRaycast;
            ShowLine.UIPoint = current.worldPosition;
            ShowLine.UIHitObj = current.gameObject;
        }
        else
        {
            if (ShowLine.UseObj == null)
                ShowLine.IsVRUI = false;
        }
    }

    /// <summary>
    /// The controller pose is passed through pointerCurrentRaycast, with the origin in
    /// worldPosition and the direction in worldNormal. WorldCanvasRaycast builds its ray from the
    /// same controller pose.
    /// </summary>
    private List<RaycastResult> RaycastAll(ref PointerEventData pointData)
    {
        var rr = new RaycastResult();

        rr.worldPosition = ShowLine.VRcontroller_pos;
        rr.worldNormal = ShowLine.VRcontroller_dir;

        pointData.pointerCurrentRaycast = rr;

        List<RaycastResult> results = new List<RaycastResult>();
        m_eventSystem.RaycastAll(pointData, results);

        return results;
    }

    private GameObject GetSelectedObject()
    {
        return m_eventSystem.currentSelectedGameObject;
    }

    private void NewObjectSelected(GameObject obj)
    {
        m_eventSystem.SetSelectedGameObject(obj);
    }
}

public partial class WorldCanvasRaycast : BaseRaycaster
{
    private Canvas m_canvas
    {
        get { return GetComponent<Canvas>(); }
    }

    /// <summary> 需要虚拟摄像机 </summary>
    private Camera _eventCamera;
    public override Camera eventCamera
    {
        get
        {
            return m_canvas.worldCamera != null ? m_canvas.worldCamera : Camera.main;
        }
    }

    private Vector2 m_lastPosition;

    private List<TGraphicRaycastResult> m_RaycastResults = new List<TGraphicRaycastResult>();

    [SerializeField]
    protected LayerMask m_BlockingMask = (LayerMask)(-5);

    public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
    {
        if (eventCamera == null)
            return;

        // The limit starts at the camera's far clip plane. A collider hit within 100 units on the
        // blocking layers replaces it, even when the hit is farther away, so a collider at 3 units
        // hides a graphic at 5 units.
        float hitDistance = eventCamera.farClipPlane;

        Ray ray = new Ray(ShowLine.VRcontroller_pos, ShowLine.VRcontroller_dir);

        RaycastHit hitResult;
        if (Physics.Raycast(ray, out hitResult, 100f, m_BlockingMask.value))
        {
            hitDistance = hitResult.distance;
        }

        m_RaycastResults.Clear();
        Raycast(m_canvas, ray, hitDistance, eventCamera, m_RaycastResults);

        RaycastResult? firstResult = null;
        eventData.hovered.Clear();
        for (int i = 0; i < m_RaycastResults.Count; ++i)
        {
            GameObject go = m_RaycastResults[i].graphic.gameObject;

            RaycastResult result = new RaycastResult
            {
                gameObject = go,
                module = this,
                distance = m_RaycastResults[i].distance,
                screenPosition = m_RaycastResults[i].pointerPosition,
                worldPosition = m_RaycastResults[i].position,
                index = resultAppendList.Count,
                depth = m_RaycastResults[i].graphic.depth,
                sortingLayer = m_canvas.sortingLayerID,
                sortingOrder = m_canvas.sortingOrder
            };

            resultAppendList.Add(result);

            // The current raycast is the nearest hit by distance, not the first in depth order.
            // When distances are equal, the earlier, higher-depth hit is kept.
            if (!firstResult.HasValue || result.distance < firstResult.Value.distance)
            {
                firstResult = result;
            }

            eventData.hovered.Add(result.gameObject);
        }

        if (firstResult.HasValue)
        {
            eventData.pointerCurrentRaycast = firstResult.Value;
            eventData.position = firstResult.Value.screenPosition;
            // For example, a previous hit at (100, 50) and a new one at (110, 50) give a delta of
            // (10, 0).
            eventData.delta = eventData.position - m_lastPosition;
            m_lastPosition = eventData.position;
        }
    }

    /// <summary>
    /// This static scratch list is shared by every WorldCanvasRaycast. It is cleared after each
    /// copy, so it starts empty on the next call.
    /// </summary>
    private static List<TGraphicRaycastResult> s_SortedGraphices = new List<TGraphicRaycastResult>();
    /// <summary>
    /// Runs a graphic raycast in 3D. It intersects the ray with each graphic's plane and keeps the
    /// graphics whose rect and own Raycast accept the projected screen point.
    /// </summary>
    private static void Raycast(object canvas, Ray ray, float hitDis, object eventCamera, List<TGraphicRaycastResult> results)
    {
        IList<Graphic> graphics = GraphicRegistry.GetGraphicsForCanvas((Canvas)canvas);

        for (int i = 0; i < graphics.Count; ++i)
        {
            Graphic graphic = graphics[i];

            if (graphic.depth == -1 || graphic.raycastTarget == false)
                continue;

            Transform trans = graphic.transform.transform;
            Vector3 normal = trans.forward;

            // This is the distance along the ray to the plane through the graphic's position,
            // facing along its forward axis. Ray normalizes its direction, so the distance is in
            // world units: a graphic at (0,0,5) facing +z and a ray from the origin along +z give
            // 5.
            float dis = Vector3.Dot(normal, trans.position - ray.origin) / Vector3.Dot(normal, ray.direction);

            if (dis < 0)    
                continue;

            if (dis >= hitDis)
                continue;

            Vector3 point = ray.GetPoint(dis);
            Vector2 pos = ((Camera)eventCamera).WorldToScreenPoint(point);

            // The hit point is projected through the event camera so that the screen-space rect
            // test can be reused. Graphic.Raycast, which lets components such as masks filter the
            // point, can then be reused as well.
            if (RectTransformUtility.RectangleContainsScreenPoint(graphic.rectTransform, pos, ((Camera)eventCamera)) == false)
                continue;

            if (graphic.Raycast(pos, ((Camera)eventCamera)))
            {
                s_SortedGraphices.Add(new TGraphicRaycastResult() { graphic = graphic, distance = dis, pointerPosition = pos, position = point });
            }
        }

        s_SortedGraphices.Sort(CompareByDepthDescending);
        for (int i = 0; i < s_SortedGraphices.Count; i++)
        {
            results.Add(s_SortedGraphices[i]);
        }
        s_SortedGraphices.Clear();
    }

    void Update()
    {
        // Gives the canvas the VR head camera once that camera exists, but never replaces a camera
        // that is already set.
        if (ShowLine.VR_Head != null && ShowLine.VR_Head.GetComponent<Camera>() != null)
        {
            if (m_canvas.worldCamera == null)
            {
                m_canvas.worldCamera = ShowLine.VR_Head.GetComponent<Camera>();
            }
        }
    }

    private static int CompareByDepthDescending(TGraphicRaycastResult g1, TGraphicRaycastResult g2)
    {
        return g2.graphic.depth.CompareTo(g1.graphic.depth);
    }
}
