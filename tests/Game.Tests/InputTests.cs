/*
 * Drives the map's Drag_Zoom component with scripted mouse and touch input and checks how its
 * camera pans, keeps sliding after release, stops at a drag limit and changes orthographic size
 * under a pinch. It also checks two static flags of BillingPlatform. Map builds both cameras,
 * wires them into a new Drag_Zoom, takes one step so the component can start, and returns the
 * static levelDragInstance. Drag, Release and Pinch each set input on Host and then step, so every
 * input they set is followed by a frame before anything is read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Map camera drag and pinch and the billing platform.</summary>
public class InputTests : TestBase
{
    /// <summary>
    /// Length of one simulated frame, passed to every Host.Step and Run call in this class.
    /// </summary>
    const float Frame = 0.02f;

    // The map scripts' object with its map camera "MainCamera" and interface camera "Camera", started.
    static Drag_Zoom Map(float left = -1000, float right = 1000)
    {
        var map = new GameObject("MainCamera").AddComponent<Camera>();
        // Orthographic, so the pinch tests can read the zoom as orthographicSize.
        map.orthographic = true;
        var dz = new GameObject("MainLevelScripts").AddComponent<Drag_Zoom>();
        dz.mainDragZoomCamera = map.gameObject;
        dz.interfacesCamera = new GameObject("Camera").AddComponent<Camera>().gameObject;
        // Both axes are listed, yet the drag test still expects y to stay at 0, because Drag moves
        // only horizontally.
        dz.Drag_Axes = new List<Drag_Zoom.AXIS> { Drag_Zoom.AXIS.X, Drag_Zoom.AXIS.Y };
        // Only the left limit changes per test; DragStopsAtTheLimit passes -20 so that a rightward
        // drag pushes the camera into it.
        dz.leftDragLimit = left;
        dz.rightDragLimit = right;
        dz.bottomDragLimit = -1000;
        dz.topDragLimit = 1000;
        // One step lets the component start; the test then uses the static levelDragInstance and
        // expects it to be this component.
        Host.Step(Frame);
        return Drag_Zoom.levelDragInstance;
    }

    static Vector3 CameraAt(Drag_Zoom dz) { return dz.mainDragZoomCamera.transform.position; }

    static float Size(Drag_Zoom dz) { return dz.mainDragZoomCamera.GetComponent<Camera>().orthographicSize; }

    // Presses the mouse mid-screen and moves it dx pixels right in each of the frames, still held.
    static void Drag(float dx, int frames)
    {
        // Runs frames + 1 steps with the button held: step 0 presses at (640, 360), and each later
        // step is dx further right, so Drag(2, 5) ends 10 px right of the press.
        for (int i = 0; i <= frames; i++) {
            Host.Mouse(new Vector3(640 + dx * i, 360, 0), true);
            Host.Step(Frame);
        }
    }

    static void Release()
    {
        // Releases wherever the mouse currently is, so the release adds no movement of its own.
        Host.Mouse(Input.mousePosition, false);
        Host.Step(Frame);
    }

    // Two fingers on a horizontal line, gap apart at first and moving step apart (or together) each frame.
    static void Pinch(float gap, float step, int frames)
    {
        for (int i = 0; i <= frames; i++) {
            // Each finger is g from the centre, so the fingers are 2g apart; Pinch(200, -10, 5)
            // closes them from 400 px to 300 px.
            float g = gap + step * i;
            Host.Touches(new Touch { position = new Vector2(640 - g, 360) }, new Touch { position = new Vector2(640 + g, 360) });
            Host.Step(Frame);
        }
        // Lifting both fingers and stepping once more leaves no touch down before the next Pinch
        // or assertion.
        Host.Touches();
        Host.Step(Frame);
    }

    [Fact]
    public void MouseDragPansTheMapAndSlidesOnAfterRelease()
    {
        Drag_Zoom dz = Map();
        Drag(2, 5);
        Assert.True(dz.isDragging);
        float dragged = CameraAt(dz).x;
        Assert.True(dragged < 0, "the map follows the mouse: the camera moves the other way");
        Assert.Equal(0, CameraAt(dz).y, 3);

        Release();
        float slid = CameraAt(dz).x;
        Assert.True(slid < dragged, "inertia carries it on in the release frame");
        // After half a second the drag must have ended with the camera moved further on; over the
        // next 0.2 it must stay still to four decimals, so the slide has come to rest.
        Run(0.5f, Frame);
        Assert.False(dz.isDragging);
        Assert.True(CameraAt(dz).x < slid);
        float stopped = CameraAt(dz).x;
        Run(0.2f, Frame);
        Assert.Equal(stopped, CameraAt(dz).x, 4);
    }

    [Fact]
    public void DragStopsAtTheLimit()
    {
        Drag_Zoom dz = Map(left: -20);
        // 40 px of drag against a left limit of -20; after the slide the test accepts any x from
        // -20 to -14, never beyond the limit.
        Drag(2, 20);
        Release();
        Run(0.4f, Frame);
        Assert.InRange(CameraAt(dz).x, -20, -14);
    }

    [Fact]
    public void PressOnLayer20ThroughTheInterfaceCameraStartsNoDrag()
    {
        Drag_Zoom dz = Map();
        var panel = new GameObject("Panel");
        panel.layer = 20;
        panel.AddComponent<BoxCollider>();
        // Sized 100 by 100 and placed 10 units in front of the interface camera, the panel is
        // meant to catch Drag's press in the middle of the screen.
        panel.transform.position = new Vector3(0, 0, 10);
        panel.transform.localScale = new Vector3(100, 100, 1);
        Drag(2, 5);
        Assert.False(dz.isDragging);
        Assert.Equal(0, CameraAt(dz).x, 4);
    }

    [Fact]
    public void PinchClosingZoomsOutAndSpreadingZoomsIn()
    {
        Drag_Zoom dz = Map();
        // The starting size is 200, the value PinchNeedsBothFingersMoving expects to stay
        // unchanged, so closing the fingers must raise it above 200.
        Pinch(200, -10, 5);
        float zoomedOut = Size(dz);
        Assert.True(zoomedOut > 200);

        // Spreads the fingers from 200 px to 300 px apart, which must bring the size back under
        // the zoomed-out value.
        Pinch(100, 10, 5);
        Run(0.1f, Frame);
        Assert.True(Size(dz) < zoomedOut);
    }

    [Fact]
    public void PinchKeepsTheSizeWithinTheLimits()
    {
        Drag_Zoom dz = Map();
        // A very large zoomSpeed means one pinch in each direction is expected to reach
        // orthographicSizeMax and then orthographicSizeMin exactly.
        dz.zoomSpeed = 5000;
        Pinch(200, -10, 5);
        Assert.Equal((float)dz.orthographicSizeMax, Size(dz));
        Pinch(50, 10, 5);
        Run(0.2f, Frame);
        Assert.Equal((float)dz.orthographicSizeMin, Size(dz));
    }

    [Fact]
    public void PinchNeedsBothFingersMoving()
    {
        Drag_Zoom dz = Map();
        for (int i = 0; i < 5; i++) {
            // The first finger stays at x 300 while the second moves 10 px left each frame, so
            // only one finger moves and the size must stay 200.
            Host.Touches(new Touch { position = new Vector2(300, 360) }, new Touch { position = new Vector2(900 - 10 * i, 360) });
            Host.Step(Frame);
        }
        Assert.Equal(200f, Size(dz));
    }

    [Fact]
    public void NoSmsBillingOffAndroid()
    {
        // Off Android the test expects CanSendSMS to be false, and isTequila to read back false
        // even right after true is assigned.
        Assert.False(BillingPlatform.CanSendSMS);
        BillingPlatform.isTequila = true;
        Assert.False(BillingPlatform.isTequila);
    }
}
