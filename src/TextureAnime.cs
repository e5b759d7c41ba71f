/*
 * Animates textures on the materials of this object's child renderers. Start matches each
 * instanced material to a Scroll or Sprite setting by name. Update then recomputes offsets from
 * Time.time every frame and writes them to the collected materials. Scroll settings slide the
 * texture continuously, while Sprite settings step through a grid of tiles as a flipbook.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TextureAnime : MonoBehaviour {
	[Serializable]
	public class Scroll {
		public Material				mat;
		public Vector2				speed;
		public List<Material>		Mat1_material_list;
		public Vector2				Mat1_offset;
		public string				uv				= "_MainTex";
	};
	[Serializable]
	public class Sprite {
		public Material				mat;
		public float				speed;
		public int					tileX;
		public int					tileY;
		public List<Material>		Mat10_material_list;
		public Vector2				Mat10_offset;
		public float				Mat10_anim;
		public string				uv				= "_MainTex";
	};
	public Scroll[]	scrollSettings;
	public Sprite[]	spriteSettings;

	void Start () {
		Renderer[] renders = GetComponentsInChildren<Renderer>();
		foreach( Renderer r in renders ) {
			foreach( Material m in r.materials ) {
				string	material = m.name;
				
				foreach( Scroll s in scrollSettings ) {
					// Renderer.materials returns instanced copies named with the " (Instance)"
					// suffix, so only copies of a setting's mat are collected.
					if( material == s.mat.name + " (Instance)" ) {
						s.Mat1_material_list.Add( m );
					}
					if( s.uv == string.Empty ) {
						s.uv = "_MainTex";
					}
				}
				
				foreach( Sprite s in spriteSettings ) {
					if( material == s.mat.name + " (Instance)" ) {
						// Each tile covers 1/tileX by 1/tileY of the texture; 4x2 tiles give a
						// scale of (0.25, 0.5).
						m.SetTextureScale( "_MainTex", new Vector2( 1.0f / s.tileX, 1.0f / s.tileY ) );
						s.Mat10_material_list.Add( m );
					}
					if( s.uv == string.Empty ) {
						s.uv = "_MainTex";
					}
				}
			}
		}
	}

	void Update () {
		foreach( Scroll s in scrollSettings ) {
			s.Mat1_offset = s.speed * Time.time * -0.25f;
		}
		
		foreach( Sprite s in spriteSettings ) {
			s.Mat10_anim = s.speed * Time.time;
			// Example: tileX 4, tileY 2 and anim 5.7 give frame 5, x 1, y 1 and offset (0.25, 0).
			// Frame 0 gives (0, 0.5), so rows count from the top.
			int texNum = (int)s.Mat10_anim % ( s.tileX * s.tileY );
			int x = texNum % s.tileX;
			int y = texNum / s.tileX;
			s.Mat10_offset = new Vector2( x * 1.0f / s.tileX, 1.0f - 1.0f / s.tileY - y * 1.0f / s.tileY);
		}

		// Each setting has one offset, shared by all of its materials.
		foreach( Scroll s in scrollSettings ) {
			foreach( Material m in s.Mat1_material_list ) {
				m.SetTextureOffset( s.uv, s.Mat1_offset );
			}
		}
		
		foreach( Sprite s in spriteSettings ) {
			foreach( Material m in s.Mat10_material_list ) {
				m.SetTextureOffset( s.uv, s.Mat10_offset );
			}
		}

	}
}
