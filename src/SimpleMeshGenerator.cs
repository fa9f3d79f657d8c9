/*
 * Builds a unit quad on the XZ plane, centered at the origin with every normal pointing up along
 * +Y, in two variants whose U coordinates are mirrored. Each variant is created on its first
 * request and then cached. Every caller therefore gets the same Mesh instance, and a change to it
 * affects all users.
 */
using UnityEngine;

public class SimpleMeshGenerator {
	static Mesh quadL = null;
	static Mesh quadR;
	
	public static Mesh Quad(bool horizontalFlipUV){
		Mesh _currQuad;
		if(horizontalFlipUV) 
			_currQuad = quadL;
		else 
			_currQuad = quadR;

		// The mesh is built once per flip and kept in quadL or quadR.
		if (_currQuad == null) {
			_currQuad = new Mesh ();
			Vector3[] _verts = new Vector3[4];
			_verts [0] = new Vector3 ( -0.5f , 0f , 0.5f );
			_verts [1] = new Vector3 ( 0.5f , 0f , 0.5f );
			_verts [2] = new Vector3 ( 0.5f , 0f , -0.5f );
			_verts [3] = new Vector3 ( -0.5f , 0f , -0.5f );
			
			Vector2[] _uv = new Vector2[4];
			
			int _0xor1, _1xor0;

			if(horizontalFlipUV){
				_0xor1 = 1;
				_1xor0 = 0;
			}else{
				_0xor1 = 0 ; 
				_1xor0 = 1;
			}

			// Without the flip, the vertices at x = -0.5 get U = 1 and those at x = 0.5 get U = 0.
			// With the flip, these values swap.
			_uv [0] = new Vector2 (_1xor0, 1f);
			_uv [1] = new Vector2 (_0xor1, 1f);
			_uv [2] = new Vector2 (_0xor1, 0f);
			_uv [3] = new Vector2 (_1xor0, 0f);
			
			Vector3[] _normals = new Vector3[4];
			_normals[0] = new Vector3(0f,1f,0f);
			_normals[1] = new Vector3(0f,1f,0f);
			_normals[2] = new Vector3(0f,1f,0f);
			_normals[3] = new Vector3(0f,1f,0f);
			
			int[] _tris = new int[] {
				0, 1, 2, 
				2, 3, 0
			};
			
			_currQuad.vertices = _verts;
			_currQuad.triangles = _tris;
			_currQuad.normals = _normals;
			_currQuad.uv = _uv;
			
			_currQuad.Optimize ();

			if(horizontalFlipUV) 
				quadL = _currQuad;
			else 
				quadR = _currQuad;
		}
		return _currQuad;
	}
}
