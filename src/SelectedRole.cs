/*
 * Shows the selected role's sprite through one static instance: Awake saves the starting local
 * transform, Start hides the object, and each sprite change resizes the sprite and then restores
 * that saved transform.
 */
using UnityEngine;

public class SelectedRole : MonoBehaviour
{
		public static SelectedRole Instance;
		UISprite NowSprite;
		Vector3 InitLocalPosition;
		Quaternion InitLocalRotation;
		Vector3 InitLocalScale;
		void Awake ()
		{
				Instance = this;
				NowSprite = GetComponent<UISprite> ();
				InitLocalPosition = transform.localPosition;
				InitLocalRotation = transform.localRotation;
				InitLocalScale = transform.localScale;
		}
		void Start ()
		{
				gameObject.SetActive (false);
		}
		void Update ()
		{
		}
		public void Reset ()
		{
				transform.localPosition = InitLocalPosition;
				transform.localRotation = InitLocalRotation;
				transform.localScale = InitLocalScale;
		}
		public void SetSpriteResName (string spriteName)
		{
				NowSprite.spriteName = spriteName;
				NowSprite.MakePixelPerfect ();
				// Runs after MakePixelPerfect so the saved position, rotation and scale replace
				// any transform changes it makes.
				Reset ();
		}
		public void SetSpriteAtlas (string atlasPath)
		{
				if (NowSprite.atlas == null || NowSprite.atlas.name != atlasPath) {
						// A failed load or a non-UIAtlas asset sets the atlas to null through the
						// "as" cast.
						NowSprite.atlas = Resources.Load (atlasPath, typeof(UIAtlas)) as UIAtlas;
				}
		}
}
