/*
 * At Awake, adds a factory hook that maps the "Lwf" file type to the LWF graphic object, and
 * registers ".bytes" files as byte assets; other file types pass through unchanged.
 */
using UnityEngine;

namespace Utage
{
	/// <summary>
	/// LwfをUtageで使用するコンポーネント
	/// </summary>
	[AddComponentMenu("Utage/Lwf/LwfForUtage")]
	public class LwfForUtage : MonoBehaviour
	{
		const string FileType = "Lwf";
		void Awake()
		{
			//生成クラスにLWF用の生成をセットしてあげる
			AdvGraphicObjectFactory.CallbackCreateCustom += OnCreateCustomGraphicObject;

			AssetFileManager.AddAssetFileTypeExtensions(AssetFileType.Bytes, new string[] { ".bytes" });
		}
		void OnCreateCustomGraphicObject(string fileType,ref System.Type type )
		{
			if ( fileType== FileType ) type = typeof(AdvGraphicObjectLwf);
		}
	}

}
