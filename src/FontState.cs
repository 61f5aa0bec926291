/*
 * Keeps a TextMesh styled from FontManager, reapplying font, material, size and color every
 * physics step so that changes to the shared entries show up.
 */
using UnityEngine;

public class FontState : MonoBehaviour
{
	private TextMesh	text;
	private MeshRenderer	mesh;
	public Enums.e_fontType	fontType;

	void	Start()
	{
		text = GetComponent<TextMesh>();
		mesh = GetComponent<MeshRenderer>();
	}
	
	void	FixedUpdate()
	{
		if (text != null && mesh != null)
		{
			FontManager.s_font font = FontManager.GetFontType(fontType);
			text.font = font.font;
			mesh.material = font.font.material;
			text.fontSize = font.fontSize;
			text.characterSize = font.characterSize;
			text.color = font.color;
		}
	}
}
