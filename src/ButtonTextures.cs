/*
 * Serializable set of three button textures looked up by ButtonState; any other state returns
 * null.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonTextures
{
	public Texture normal;
	public Texture hover;
	public Texture armed;
		
	public Texture this [ButtonState state]
	{
		get
		{
			switch(state)
			{
				case ButtonState.normal:
					return this.normal;
				case ButtonState.hover:
					return this.hover;
				case ButtonState.armed:
					return this.armed;
				default:
					return null;
			}
		}
	}
}
