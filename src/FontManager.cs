/*
 * Scene-wide font lookup: Awake records the instance, and GetFontType returns the first entry of
 * the requested type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FontManager : MonoBehaviour {
	private static FontManager		_instance;

	[Serializable]
	public struct	s_font
	{
		public Font			font;
		public float		characterSize;
		public int			fontSize;
		public Color		color;
		public Enums.e_fontType		type;
	}
	
	public List<s_font>			fonts = new List<s_font>();
	
	void	Awake()
	{
		_instance = this;
	}
	
	public static s_font	GetFontType(Enums.e_fontType type)
	{
		for (int i = 0; i < _instance.fonts.Count; ++i)
			if (_instance.fonts [i].type == type)
				return (_instance.fonts[i]);
		// Unmatched types fall back to the first entry, so the list needs at least one font.
		return (_instance.fonts[0]);
	}
}
