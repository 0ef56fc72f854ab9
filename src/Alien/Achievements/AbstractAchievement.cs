using UnityEngine;

namespace Alien.Achievements {
	/// <summary>
	/// An achievement shown on the win screen: its description and its picture, loaded from TexturePath.
	/// </summary>
	public abstract class AbstractAchievement {
		internal string id;
		protected string description;
		protected string texturePath;

		public string Description {
			get { return description; }
		}

		public string TexturePath {
			get { return texturePath; }
		}

		public Texture Texture {
			get { return Resources.Load(texturePath) as Texture; }
		}
	}
}
