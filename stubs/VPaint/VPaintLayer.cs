// Stand-in for VPaint's VPaintLayer: only the type name is used.
namespace Valkyrie.VPaint
{
	public class VPaintLayer { }
}
