/*
 * Mesh generation contracts for Spine skeletons, plus the description of one submesh. The
 * submeshed generator works in two steps: GenerateInstructions reads the skeleton, and
 * GenerateMesh builds from those instructions.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

namespace Spine.Unity {
	/// <summary>
	/// Simple mesh generator that ignores any submesh separation set up in the skeleton.
	/// </summary>
	public interface ISimpleMeshGenerator {
		/// <summary>
		/// Write-only, so a caller sets the scale before generating meshes.
		/// </summary>
		float Scale { set; }
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get; }
	}

	/// <summary>
	/// Fills a mesh from the instructions of a single submesh.
	/// </summary>
	public interface ISingleSubmeshGenerator {
		void FillMesh (SubmeshInstructions instructions, Mesh meshToFill);
	}

	/// <summary>
	/// A mesh generator that generates one shared mesh for all submeshes.
	/// </summary>
	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstructions GenerateInstructions (Skeleton skeleton);
		SubmeshedMesh GenerateMesh (SubmeshedMeshInstructions wholeMeshInstruction);
		/// <summary>
		/// Slots at which the submeshed generator separates submeshes.
		/// </summary>
		List<Slot> Separators { get; }
	}

	/// <summary>
	/// One submesh: its skeleton, slot range, material, triangle and vertex counts, and where its
	/// vertices start.
	/// </summary>
	public struct SubmeshInstructions {
		public Skeleton skeleton;
		public int startSlot, endSlot;
		public Material material;
		public int triangleCount, vertexCount;
		public int firstVertexIndex;
	}
}
