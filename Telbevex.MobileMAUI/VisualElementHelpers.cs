namespace Telbevex.MobileMAUI;

public static class VisualElementHelpers
{
    /// <summary>Shows a tap: the element fades briefly.</summary>
    public static async Task AnimateTap(VisualElement element)
    {
        // The element fades to half opacity, then back to full, taking 200 ms in all.
        await element.FadeTo(0.5, 100);
        await element.FadeTo(1, 100);
    }
}
