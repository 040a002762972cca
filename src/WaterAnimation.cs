/*
 * Cycles two material textures through their frame arrays at animationSpeed frames per second of
 * game time, each array wrapping on its own length.
 */
using UnityEngine;

class WaterAnimation : MonoBehaviour
{
	private MeshRenderer meshRenderer;

	public int animationSpeed = 15;

	public Texture2D[] textureFrames1;
	public Texture2D[] textureFrames2;

	private Material material;

	private void Start()
	{
		meshRenderer = GetComponent<MeshRenderer>();
		// Renderer.material gives this renderer its own material instance.
		material = meshRenderer.material;
	}

	private void Update()
	{
		int idx = (int)(Time.time * animationSpeed);
		material.SetTexture("Texture1", textureFrames1[idx % textureFrames1.Length]);
		material.SetTexture("Texture2", textureFrames2[idx % textureFrames2.Length]);
	}
}
