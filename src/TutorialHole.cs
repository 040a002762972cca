/*
 * Rewrites the first sixteen vertices of a shared mesh to form a square frame around a square
 * hole, both centred on the origin in the XY plane. It runs in edit mode, and Update rereads the
 * mesh and rewrites the vertices every frame, so edits to radius and size show at once.
 */
using UnityEngine;


[ExecuteInEditMode]
public class TutorialHole : MonoBehaviour
{
	public MeshFilter tutorialMesh;
	MeshCollider meshCollider;
	Mesh theMesh;
	Mesh theColliderMesh;
	public float radius = 0.5f;
	public float size = 1.5f;
	Vector3[] verts;
	
	void  Start()
	{
		theMesh = tutorialMesh.sharedMesh;
		verts = theMesh.vertices;
		fixSizes();
		setVerts();
	}
	
	void  fixSizes()
	{
		radius = Mathf.Abs(radius);
		// The outer half-width is never smaller than the hole's, so radius 2 with size 1.5 gives
		// size 2.
		size = Mathf.Max(size,radius);
	}
	
	void  setVerts()
	{
		verts[0] = new Vector3(radius,-size,0);
		verts[1] = new Vector3(radius,-radius,0);
		verts[2] = new Vector3(size,-radius,0);
		verts[3] = new Vector3(size,-size,0);
		
		verts[4] = new Vector3(size,radius,0);
		verts[5] = new Vector3(radius,radius,0);
		verts[6] = new Vector3(size,size,0);
		verts[7] = new Vector3(radius,size,0);
		
		verts[8] = new Vector3(-radius,radius,0);
		verts[9] = new Vector3(-radius,size,0);
		verts[10] = new Vector3(-radius,-radius,0);
		verts[11] = new Vector3(-radius,-size,0);
		
		verts[12] = new Vector3(-size,radius,0);
		verts[13] = new Vector3(-size,size,0);
		verts[14] = new Vector3(-size,-radius,0);
		verts[15] = new Vector3(-size,-size,0);
		
		theMesh.vertices = verts;
		
		theMesh.RecalculateBounds();
	}
	
	void  Update()
	{
		Start();
		fixSizes();
		setVerts();
	}
}
