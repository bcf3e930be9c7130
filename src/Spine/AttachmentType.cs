/*
 * Kinds of attachment a skin slot can hold.
 */
namespace Spine {
public enum AttachmentType {
	region, boundingbox, mesh, weightedmesh
}
}
