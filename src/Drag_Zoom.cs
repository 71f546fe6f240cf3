/*
 * Pans a camera across a map by mouse or single-finger drag, lets the pan coast after release, and
 * zooms by changing the camera's orthographic size on a two-finger pinch. Update runs Drag and
 * then Scroll every frame. Both read and write the same pointer positions, per-run pan deltas and
 * the mouseDown and slide flags, and Scroll clears those flags while a zoom is still being
 * applied, so a pinch ends any pan in progress. The checkCan*Drag methods bound the camera to the
 * four drag limits: they predict the next step and zero the delta of any axis that would leave
 * them. A press released without dragging is passed on as an OnVirtualClick message to the object
 * under the pointer.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;
using System;
using Object = UnityEngine.Object;

public class Drag_Zoom : MonoBehaviour
{
	/// <summary>
	/// Оси перетаскивания
	/// </summary>
	public enum AXIS
	{
		X,
		Y,
		Z
	};

	/// <summary>
	/// Pointer position at the previous drag run; each run's motion is measured from here.
	/// </summary>
	private float prevHorizontal, prevVertical;
	private float dragHorizontal, dragVertical;
	/// <summary>
	/// Last pan step per run, before it is multiplied by Time.deltaTime; it is kept after release
	/// to drive the coasting slide.
	/// </summary>
	private float deltaHorizontal, deltaVertical;
	public GameObject mainDragZoomCamera;
	private Camera mapCamComponent;
	public GameObject interfacesCamera;
	private Camera interfacesCamComponent;
	private static Drag_Zoom _instance;

	/// <summary>
	/// Lists the axes the pan moves; the Z axis is driven by vertical pointer motion.
	/// </summary>
	public List<AXIS> Drag_Axes;

	public float slider = 3f, drag_speed = 30f;
	public float zoom = 1f, zoomSpeed = 0.5f;

	/// <summary>
	/// Bounds for the orthographic size; orthographicSizeMin is also the baseline for drag speed
	/// scaling.
	/// </summary>
	public int orthographicSizeMin = 40;
	public int orthographicSizeMax = 250;
	public float _zoomDelta = 0;

	/// <summary>
	/// Minimum speed, in screen pixels per second, that both fingers need before a pinch counts.
	/// </summary>
	private float minPinchSpeed = 5.0f;

    public float curZoomDelta;
	/// <summary>
	/// Zoom still to be applied, in orthographic-size units; a positive value grows the size. A
	/// value whose sign is opposite to the current one resets it to zero instead of being stored.
	/// So does a value whose magnitude reaches the size range, which is 210 with the defaults 40
	/// and 250. For example, with 0.005 left and a frame step of 0.008, Scroll writes -0.003, which
	/// flips the sign and ends the zoom at 0.
	/// </summary>
	public float zoomDelta
	{
        get { return _zoomDelta; }
        set
        {    
            if(_zoomDelta * value < 0f)
            {
             _zoomDelta = 0f;
             return;
            }
            _zoomDelta = value;
            
            _zoomDelta = Mathf.Clamp(_zoomDelta, -(orthographicSizeMax - orthographicSizeMin), orthographicSizeMax - orthographicSizeMin);
            if(Math.Abs(_zoomDelta) >= orthographicSizeMax - orthographicSizeMin)
                _zoomDelta=0;
        }
	}

	private void Start()
	{
		// mapScale reads this object's scale through dragTarget, so it needs Start to have run
		// first.
		dragTarget = gameObject;
		mapCamComponent = mainDragZoomCamera.GetComponent<Camera>();
		interfacesCamComponent = interfacesCamera.GetComponent<Camera>();


		// The map starts at orthographic size 200; Scroll clamps it into the allowed range on
		// every frame afterwards.
		mapCamComponent.orthographicSize = 200;

		prevHorizontal = Input.mousePosition.x;
		prevVertical = Input.mousePosition.y;
		dragHorizontal = Input.mousePosition.x;
		dragVertical = Input.mousePosition.y;
		mouseDown = false;
		slide = false;
	}

    public float topDragLimit, bottomDragLimit, leftDragLimit, rightDragLimit;
	private bool mouseDown;
	private bool slide;

	public Vector3 mouseDownPos;
	public Vector3 mouseUpPos;

	public float realDragSpeed;

	private void Update()
	{
        
        // Once this is false, dragging is re-enabled on the first frame with no touches.
        if(!canDragAfterScroll){
            canDragAfterScroll = Input.touchCount == 0;
            
        }
        // Drag runs before Scroll, so a zoom step in the same frame clears the pan flags that Drag
        // has just set.
        Drag();
        Scroll();

	}

	public static Drag_Zoom levelDragInstance
	{
		get
		{
			// Looked up once by the object name MainLevelScripts and cached; the lookup repeats
			// only while the cached reference is null.
			if (_instance == null) _instance = GameObject.Find("MainLevelScripts").GetComponent<Drag_Zoom>();
			return _instance;
		}
	}

    private GameObject dragTarget;
    public float deltaTime;
    public float curDeltaTime;

    public float mapScale
    {
        get
        {
            return dragTarget.transform.localScale.x;
        }
    }

    private bool canDragAfterScroll = true;
	/// <summary>
	/// True while the pointer is held on the map or the pan is still coasting.
	/// </summary>
	public bool isDragging { get { return mouseDown || slide; } }

	private void Scroll()
	{
		var canScroll = false;
		var canUnScroll = false;
		// A pinch is considered only when exactly two touches have both moved this frame.
		var isScrolling = Input.touchCount == 2 && Input.GetTouch(0).phase == TouchPhase.Moved && Input.GetTouch(1).phase == TouchPhase.Moved;

		// Store both touches.
        if(isScrolling)
		{
		Touch touchZero = Input.GetTouch(0);
		Touch touchOne = Input.GetTouch(1);
		
		// Find the position in the previous frame of each touch.
		Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		
		// Find the magnitude of the vector (the distance) between the touches in each frame.
		float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		
		// Find the difference in the distances between each frame.
		float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

		// Finger speeds in pixels per second; a pinch where either finger is slower than
		// minPinchSpeed is ignored.
		float touchZeroSpeed = Input.GetTouch(0).deltaPosition.magnitude/Input.GetTouch(0).deltaTime;
		float touchOneSpeed =Input.GetTouch(1).deltaPosition.magnitude/Input.GetTouch(1).deltaTime;
              

			
        // Fingers moving closer, or keeping their distance, add zoom, which enlarges the
        // orthographic size and shows more of the map; fingers spreading apart subtract it.
        canScroll = deltaMagnitudeDiff <= 0 && touchZeroSpeed>minPinchSpeed && touchOneSpeed>minPinchSpeed;
        canUnScroll = deltaMagnitudeDiff > 0 && touchZeroSpeed>minPinchSpeed && touchOneSpeed>minPinchSpeed;
		}
		if (canScroll)
		{ 

			// When the pending zoom runs the other way, this assignment goes through the zoomDelta
			// setter, which resets it to zero because the signs differ.
			if (zoomDelta < 0)
			{
				zoomDelta = zoom;
			}
			else
			{
				zoomDelta += zoom;
			}			
		}


		if (canUnScroll)
		{
			if (zoomDelta > 0)
			{
				zoomDelta = -zoom;
			}
			else
			{
				zoomDelta -= zoom;
			}
		}
		// Each frame applies zoomSpeed * Time.deltaTime of the pending zoom. For example, 0.5 *
		// 0.02 = 0.01 units per frame, so one pinch step of zoom 1 is spread over about 100
		// frames.
		if (zoomDelta != 0)
		{
			curZoomDelta = Math.Sign(zoomDelta)* Time.deltaTime * zoomSpeed;

			mapCamComponent.orthographicSize += curZoomDelta;

			zoomDelta -= curZoomDelta;

			// Called for its side effect: it zeroes the pan delta of an axis whose next step would
			// cross a drag limit.
			checkCanDrag();

			// Resetting the pointer bookkeeping and both flags ends any drag or slide while zoom
			// is being applied.
			prevHorizontal = Input.mousePosition.x;
			prevVertical = Input.mousePosition.y;
			dragHorizontal = Input.mousePosition.x;
			dragVertical = Input.mousePosition.y;
			mouseDown = false;
			slide = false;
		}
		// Clamped after every frame, so the size stays within 40 to 250 with the defaults even
		// when the pending zoom would push it further.
		mapCamComponent.orthographicSize = Mathf.Clamp(mapCamComponent.orthographicSize, orthographicSizeMin, orthographicSizeMax);
	}

	
	/// <summary>
	/// Jumps the camera to the point, with z forced to 0.
	/// </summary>
	public void moveToPosition(Vector3 newPosition)
	{
		Vector3 p = newPosition;
		p.z = 0;
		mainDragZoomCamera.transform.position = p;
    }


    /// <summary>
    /// Tweens the camera to the point while keeping its current z. The tween takes 0.01 s per unit
    /// of distance, so 300 units take 3 s, and uses a cubic ease-in; callBack runs on completion
    /// and must not be null.
    /// </summary>
    public void MoveToPositionAnim(Vector3 newPosition, LocationMapManager.VoidDelegate callBack)
    {
        newPosition.z = mainDragZoomCamera.transform.position.z;
        float dif_Time = 0.01f*Vector3.Distance(newPosition, mainDragZoomCamera.transform.position);

        HOTween.To(mainDragZoomCamera.transform, dif_Time, new TweenParms()
                                                           .Prop("position", newPosition)
                                                           .Ease(EaseType.EaseInCubic).OnComplete(() => {callBack.Invoke(); }));

    }

	public void Drag()
	{
        // Runs the pan logic at most once per deltaTime seconds: curDeltaTime counts down, and the
        // body runs only on the frame it reaches zero. With deltaTime 0.1 and 0.016 s frames it
        // runs on every seventh frame; with deltaTime 0 it runs every frame.
        curDeltaTime = Math.Max(curDeltaTime - Time.deltaTime, 0);
        if(curDeltaTime == 0)
        {
            curDeltaTime = deltaTime;
        }
        else
            return;

        // Panning is skipped during multi-touch and until all fingers have lifted after a pinch.
        if (Input.touchCount < 2 && canDragAfterScroll)
        {
            if (Input.GetMouseButtonDown(0))
            {
                mouseDownPos = Input.mousePosition;
                // A press that hits anything on layer 20 through the interface camera is left to
                // the interface and does not start a drag.
                var ray = interfacesCamComponent.ScreenPointToRay(Input.mousePosition);
                var layerMask = (1 << 20);
                RaycastHit rayCastHit;
                if(!Physics.Raycast(ray, out rayCastHit, Mathf.Infinity, layerMask))
                {
                if(!mouseDown)
				{
					dragHorizontal = Input.mousePosition.x;
					dragVertical = Input.mousePosition.y;
				}
                prevHorizontal = Input.mousePosition.x;
                prevVertical = Input.mousePosition.y;
                mouseDown = true;
                slide = false;
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                mouseUpPos = Input.mousePosition;
                // A fast last step, above 300 on either axis, plays the slide sound.
                if(Math.Abs(deltaHorizontal)>300f || Math.Abs(deltaVertical)>300f)
                    SoundManager.Play(SoundManager.MAP_SLIDE, 10, false, .2f);
                // A press on the map released without a drag taps what lies under the pointer.
                GameObject tapped = Util.GetMouseObjectInfo(mapCamComponent).gameObj;
                if (mouseDown && tapped != null && !isJustDragged)
                    tapped.SendMessage("OnVirtualClick");
                mouseDown = false;
                // Release hands the last delta over to the coasting slide below.
                slide = true;
            }

            if (mouseDown )
            {   
                 // Drag speed scales with zoom so the map keeps up with the pointer at any size.
                 // At size 200 it is 30 * 200 / 40 = 150 per pixel, so a 2-pixel move gives a
                 // delta of 300.
                 realDragSpeed = drag_speed * (mapCamComponent.orthographicSize / orthographicSizeMin);
                deltaHorizontal = (Input.mousePosition.x - prevHorizontal) * realDragSpeed;
                deltaVertical = (Input.mousePosition.y - prevVertical) * realDragSpeed;

                // Deltas are subtracted so the map moves with the pointer.
                if(isXAxis && checkCanXDrag())
                    mainDragZoomCamera.transform.position -= new Vector3(deltaHorizontal * Time.deltaTime, 0, 0);
                if(isYAxis && checkCanYDrag())
                    mainDragZoomCamera.transform.position -= new Vector3(0, deltaVertical * Time.deltaTime, 0);
                if(isZAxis && checkCanZDrag())
                    mainDragZoomCamera.transform.position -= new Vector3(0, 0, deltaVertical * Time.deltaTime);


                prevHorizontal = Input.mousePosition.x;
                prevVertical = Input.mousePosition.y;

                

            }


            // checkCanDrag runs first on every pass, even when nothing is sliding, so it can zero
            // a delta that would cross a limit. If any enabled axis is blocked, the slide does not
            // move in this run.
            if (checkCanDrag() && slide )
            {
                if(isXAxis)
                    mainDragZoomCamera.transform.position -= new Vector3(deltaHorizontal * Time.deltaTime, 0, 0);
                if(isYAxis)
                    mainDragZoomCamera.transform.position -= new Vector3(0, deltaVertical * Time.deltaTime, 0);
                if(isZAxis)
                    mainDragZoomCamera.transform.position -= new Vector3(0, 0, deltaVertical * Time.deltaTime);

                // Each run divides the deltas by slider until all of them are within ±0.02. With
                // slider 3, a delta of 300 stops after 9 runs (300 / 3^9 ≈ 0.015).
                deltaHorizontal = deltaHorizontal / slider;
                deltaVertical = deltaVertical / slider;
                if (deltaHorizontal < 0.02 && deltaHorizontal > -0.02 && deltaVertical < 0.02 && deltaVertical > -0.02)
                    slide = false;









            }
        }
	}

	private bool isXAxis
	{
		get
		{
			// True when the axis appears in Drag_Axes; listing it more than once has no extra
			// effect.
			return Drag_Axes.IndexOf(AXIS.X) > -1;
		}
	}

	private bool isYAxis
	{
		get
		{
			return Drag_Axes.IndexOf(AXIS.Y) > -1;
		}
	}

	private bool isZAxis
	{
		get
		{
			return Drag_Axes.IndexOf(AXIS.Z) > -1;
		}
	}

	private bool checkCanXDrag()
	{
        // Predicts x after this run's step. If it would pass rightDragLimit or leftDragLimit,
        // deltaHorizontal is zeroed, so neither the drag nor the slide moves along x.
        if (mainDragZoomCamera.transform.position.x - deltaHorizontal * Time.deltaTime > rightDragLimit)
        {
            deltaHorizontal = 0;
            return false;
        }
        else if (mainDragZoomCamera.transform.position.x - deltaHorizontal * Time.deltaTime < leftDragLimit)
        {
            deltaHorizontal = 0;
            return false;
        }
        return true;
	}

	public bool checkCanYDrag()
	{
        // Same prediction for y, bounded by topDragLimit and bottomDragLimit, zeroing
        // deltaVertical.
        if (mainDragZoomCamera.transform.position.y - deltaVertical * Time.deltaTime > topDragLimit)
        {
            deltaVertical = 0;
            return false;
        }
        else if (mainDragZoomCamera.transform.position.y - deltaVertical * Time.deltaTime < bottomDragLimit)
        {
            deltaVertical = 0;
            return false;
        }
        return true;
	}

	public bool checkCanZDrag()
	{
        // The Z axis uses the same top and bottom limits as Y and is moved by the vertical delta.
        if (mainDragZoomCamera.transform.position.z - deltaVertical * Time.deltaTime > topDragLimit)
        {
            deltaVertical = 0;
            return false;
        }
        else if (mainDragZoomCamera.transform.position.z - deltaVertical * Time.deltaTime < bottomDragLimit)
        {
            deltaVertical = 0;
            return false;
        }
        return true;
	}

	public bool isJustDragged
	{
		get
		{
            // Reading this property overwrites mouseUpPos with the current pointer position. A
            // press counts as a drag once the pointer is more than 20 pixels from where it went
            // down.
            mouseUpPos = Input.mousePosition;
			return Math.Abs(Vector3.Magnitude(mouseUpPos - mouseDownPos))>20;
		}
	}

	/// <summary>
	/// Returns false as soon as one enabled axis is blocked. Because &amp;&amp; short-circuits, the
	/// checks after that axis are not run and their deltas are left unchanged.
	/// </summary>
	private bool checkCanDrag()
	{
		var canDrag = true;
		if (isXAxis)
		{
			canDrag = canDrag && checkCanXDrag();
		}

		if (isYAxis)
		{
			canDrag = canDrag && checkCanYDrag();
		}

		if (isZAxis)
		{
			canDrag = canDrag && checkCanZDrag();
		}


		return canDrag;
	}
}
