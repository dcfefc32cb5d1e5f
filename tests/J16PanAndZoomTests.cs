/*
 * Drags the cat page 200 px to the right, then zooms with the wheel, checking that the camera
 * moves the opposite way, that no undo step is recorded and that zoom stays between a quarter of
 * the maximum size and the maximum.
 */
using PaintCraft.Controllers;
using Xunit;

public class J16PanAndZoomTests : HostTest
{
    [Fact]
    public void J16_PanAndZoom_DragMovesTheViewAndTheWheelZoomsWithinBounds()
    {
        Host.Start();
        Run("click ANIMALS", "click animals_cat", "drag 540 960 740 960");

        ScreenCameraController camera = Singleton<ScreenCameraController>.Inst;
        float size = camera.CameraSize.MaxOrthoSize;
        // The pan starts after the first 10 px step: 190 px at 2 * size / 1920 units a pixel.
        Assert.Equal(-190 * 2 * size / 1920, camera.transform.position.x, 2);
        Assert.Equal(0f, camera.transform.position.y);
        Assert.Empty(Singleton<CanvasController>.Inst.UndoManager.History);

        Run("scroll 0.5");
        // Half a wheel unit is expected to take 50 off the size; large scrolls either way clamp to
        // size / 4 and size.
        Assert.Equal(size - 50, camera.Camera.orthographicSize, 2);
        Run("scroll 10");
        Assert.Equal(size / 4, camera.Camera.orthographicSize, 2);
        Run("scroll -10");
        Assert.Equal(size, camera.Camera.orthographicSize, 2);
    }
}
