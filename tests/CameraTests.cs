/*
 * Tests the camera scripts on an orthographic camera with a half-height of 100 and an aspect of 2,
 * so its view reaches 200 units each side of centre horizontally and 100 units vertically. The
 * tests cover eased moves to a destination with an x offset, clamping to four stage bounds, and a
 * canvas picking up a new main camera.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    private static Camera MainCamera(float x, float y)
    {
        GameObject obj = Make("Main Camera", x, y);
        obj.tag = "MainCamera";
        obj.transform.position = new Vector3(x, y, -10);
        Camera camera = obj.AddComponent<Camera>();
        camera.orthographicSize = 100;
        camera.aspect = 2;
        return camera;
    }

    [Fact]
    public void CameraMovesToItsDestinationOnTheAxesItFollows()
    {
        Camera camera = MainCamera(30, 0);
        CameraControl control = camera.gameObject.AddComponent<CameraControl>();
        control.wide = true;
        control.offsetFlag = true;
        control.offsetXflip = true;
        camera.gameObject.SetActive(true);
        Run(Frame);

        control.SetDestination(new Vector3(100, 50, 0), 1);
        Run(0.5f);
        // The expected values imply a 30-unit offset on x. Halfway from 30 to 130 is 80, and
        // Approaches(true) snaps to 130. After OffsetFlip(−1), a zero-time move lands on 100 − 30
        // = 70, and y stays 0.
        Assert.Equal(80, camera.transform.position.x, 1);
        Assert.Equal(0, camera.transform.position.y);
        control.Approaches(true);
        Assert.Equal(130, camera.transform.position.x);

        control.OffsetFlip(-1);
        control.SetDestination(new Vector3(100, 0, 0), 0);
        Run(Frame);
        Assert.Equal(70, camera.transform.position.x);
    }

    [Fact]
    public void ClampKeepsTheViewInsideTheStage()
    {
        Camera camera = MainCamera(-950, 450);
        CameraClamp clamp = camera.gameObject.AddComponent<CameraClamp>();
        clamp.offsetDownW = 1;
        clamp.top = Make("Top", 0, 500).transform;
        clamp.down = Make("Down", 0, -500).transform;
        clamp.left = Make("Left", -1000, 0).transform;
        clamp.right = Make("Right", 1001, 0).transform;
        camera.gameObject.SetActive(true);
        Run(Frame);
        // The left bound of −1000 plus the 200 half-width gives x −800. The top of 500 minus the
        // 100 half-height gives y 400.
        Assert.Equal(new Vector3(-800, 400, -10), camera.transform.position);

        camera.transform.position = new Vector3(0, -450, -10);
        Run(Frame);
        // The bottom of −500 plus 100 gives the lowest allowed y, −400.
        Assert.Equal(-400, camera.transform.position.y);

        // A stage narrower than the view is centred, its odd half dropped.
        clamp.left.position = new Vector3(-100, 0, 0);
        clamp.right.position = new Vector3(105, 0, 0);
        Run(Frame);
        // The midpoint of −100 and 105 is 2.5, which comes out as 2.
        Assert.Equal(2, camera.transform.position.x);
    }

    [Fact]
    public void CanvasTakesTheMainCameraAgainAfterLosingIt()
    {
        Camera first = MainCamera(0, 0);
        first.gameObject.SetActive(true);
        Canvas canvas = new GameObject("Canvas").AddComponent<Canvas>();
        canvas.gameObject.AddComponent<CanvasCameraSet>();
        Assert.Same(first, canvas.worldCamera);

        Object.Destroy(first.gameObject);
        Run(Frame);
        Camera second = MainCamera(0, 0);
        second.gameObject.SetActive(true);
        Run(Frame);
        Assert.Same(second, canvas.worldCamera);
    }
}
