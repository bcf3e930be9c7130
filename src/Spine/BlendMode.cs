/*
 * Blend modes a slot can be drawn with.
 */
namespace Spine {
public enum BlendMode {
	normal, additive, multiply, screen
}
}
