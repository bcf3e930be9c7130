/*
 * Wrapping modes for texture coordinates outside the 0 to 1 range.
 */
namespace Spine {
public enum TextureWrap {
	MirroredRepeat, ClampToEdge, Repeat
}
}
