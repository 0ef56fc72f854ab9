// Stand-in for NGUI 2's widgets (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture): they keep text, sprite names, colours, depth and textures; nothing is drawn.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public Transform cachedTransform { get { return transform; } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public virtual Texture mainTexture
	{
		get { Material mat = material; return mat != null ? mat.mainTexture : null; }
		set
		{
			if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored"));
			material.mainTexture = value;
		}
	}

	// Size of the widget relative to its scale.
	public virtual Vector2 relativeSize { get { return new Vector2(1f, 1f); } }

	// Nothing is rendered: there is no pixel size to snap to and no geometry to rebuild.
	public virtual void MakePixelPerfect() { }
	public void MarkAsChanged() { }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	Texture2D mBlank;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	// No atlas: the sprite covers the whole of its (blank) texture.
	public Rect outerUV { get { return new Rect(0f, 0f, 1f, 1f); } }

	public override Texture mainTexture
	{
		get
		{
			Texture tex = base.mainTexture;
			if (tex != null) return tex;
			if (mBlank == null) mBlank = new Texture2D(1, 1, TextureFormat.ARGB32, false);
			return mBlank;
		}
	}
}

public class UISlicedSprite : UISprite { }

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// Printed size in font-size units: a glyph is taken as half an em wide, a line as one em high.
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Texture mTexture;

	// NGUI 2.x keeps the texture apart from the material, so a new material keeps it (SagaFriendsWorld.SetPicture).
	public override Texture mainTexture { get { return mTexture != null ? mTexture : base.mainTexture; } set { mTexture = value; } }

	public override Material material
	{
		get
		{
			if (mMat == null) mMat = new Material(Shader.Find("Unlit/Transparent Colored"));
			return mMat;
		}
		set { mMat = value; }
	}
}
