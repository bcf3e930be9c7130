/*
 * Minification and magnification filters an atlas page can request.
 */
namespace Spine {
public enum TextureFilter {
	Nearest,
	Linear,
	MipMap,
	MipMapNearestNearest,
	MipMapLinearNearest,
	MipMapNearestLinear,
	MipMapLinearLinear
}
}
