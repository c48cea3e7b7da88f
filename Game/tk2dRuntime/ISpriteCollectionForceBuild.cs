using UnityEngine;

namespace tk2dRuntime {
	/// <summary>
	/// Implement this interface for anything that uses a Sprite Collection, and perform
	/// necessary actions in ForceBuild to re-create meshes / data / anything necessary
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Returns true of the sprite collection object is used by this instance
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

		/// <summary>
		/// Recreate the sprite collection and objects if necessary
		/// </summary>
		void ForceBuild();
	}
}
