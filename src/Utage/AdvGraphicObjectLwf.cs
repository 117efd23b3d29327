/*
 * Draws an LWF animation as a graphic object. A child root is created once, and each new graphic
 * replaces the LWF child under it. The loaded animation is then scaled to Unity units and centred.
 */
using UnityEngine;
using System;

namespace Utage
{
	/// <summary>
	/// Graphic表示に使うオブジェクト
	/// </summary>
	[AddComponentMenu("Utage/Lwf/Internal/GraphicObjectLwf")]
	public class AdvGraphicObjectLwf : AdvGraphicObject
	{
		///現在表示しているオブジェクト
		protected GameObject currentObject;
		protected GameObject childRoot;

		//現在のオブジェクト
		public override GameObject CurrentObject { get { return currentObject; } }

		internal override void OnInit()
		{
			childRoot = UtageToolKit.AddChild(this.transform, new GameObject("root") );
		}

		internal override void OnDraw(GraphicInfoList graphic, float fadeTime)
		{
			//すでに描画中のレイヤかどうか
			bool isCurrent= (Graphic == graphic);
			// Redrawing the graphic that is already shown leaves the running animation untouched.
			if ( isCurrent ) return;

			if (currentObject != null) UnityEngine.Object.Destroy(currentObject.gameObject);

			GraphicInfo info = graphic.Main;

			LWFObject lwf = UtageToolKit.AddChildGameObjectComponent<LWFObject>(childRoot.transform, info.File.FileName);
			currentObject = lwf.gameObject;
			// The graphic's scale goes on the shared root, so the LWF child itself stays unscaled.
			childRoot.transform.localScale = new Vector3(info.Scale.x, info.Scale.y, 1);

			lwf.Load(
				info.File.FileName,
				null,
				string.Empty,
				0, 1,
				0,
				Engine.GraphicManager.Camera,
				null,
				true,
				false,
				null,
				null,
				null,
				LwfDataLoader,
				LwfTextureLoader,
				null,
				"LWF"
				);
			lwf.AddLoadCallback(LoadCallBack);
		}
		private byte[] LwfDataLoader(string path)
		{
			AssetFile assetFile = AssetFileManager.GetFileCreateIfMissing(path);
			return assetFile.Bytes;
		}
		private Texture2D LwfTextureLoader(string path)
		{
			// Windows形式のパス区切りをUnity/Mac形式に変換
			path = path.Replace(":/", "://").Replace(@":\", "://").Replace(@"\", "/");
			// Backslashes have already become forward slashes, and the texture is looked up with
			// ".png" appended.
			AssetFile assetFile = AssetFileManager.GetFileCreateIfMissing(path + ".png");
			return assetFile.Texture;
		}

		protected void LoadCallBack(LWFObject lwf)
		{
			//TVP表示単位をUnity単位に変更する
			float scale = 1.0f / this.PixelsToUnits;
			// Example: with PixelsToUnits 100 and an animation 800 pixels wide, scale is 0.01 and
			// x moves by -4, which centres it.
			Vector2 pos = new Vector2(-lwf.lwf.width / 2.0f * scale, -lwf.lwf.height / 2.0f * scale);

			//スケール調整
			lwf.lwf.property.Scale(scale, scale);
			//移動
			lwf.lwf.property.Move(pos.x, pos.y);
			lwf.sortingOrder = this.Layer.SettingData.Order;
		}

		internal override void OnFadeOut(float fadeTime)
		{
			// Destroys this whole object, including the root and the LWF child.
			Destroy(this.gameObject);
		}
	}
}
