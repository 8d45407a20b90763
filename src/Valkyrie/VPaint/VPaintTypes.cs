/*
 * Shared VPaint types: an identifier equality contract, the color adjustments and blend modes a
 * paint operation can use, and progress reports made of a fraction plus a message.
 */
namespace Valkyrie.VPaint
{
    public interface IVPaintIdentifier
    {
        bool IsEqualTo(IVPaintIdentifier obj);
    }

    public enum VPaintActionType
    {
        HueShift = 0,
        Saturation = 1,
        Brightness = 2,
        OpacityAdjustment = 3,
        Contrast = 4,
        TintColor = 5
    }

    public enum VPaintBlendMode
    {
        Opaque = 0,
        Additive = 1,
        Multiply = 2,
        Overlay = 3
    }

    /// <summary>
    /// Layer progress also carries the layer produced in result.
    /// </summary>
    public struct VPaintLayerProgress
    {
        public float progress;
        public string message;
        public VPaintLayer result;
    }

    public struct VPaintProgress
    {
        public float progress;
        public string message;
    }
}
