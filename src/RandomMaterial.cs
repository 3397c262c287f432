/*
 * Gives the renderer one of alternateMaterials at random on Awake; the integer Range excludes its
 * upper bound.
 */
using System;

[Serializable]
public class RandomMaterial : UnityEngine.MonoBehaviour
{
	public UnityEngine.Material[] alternateMaterials;
	
	public virtual void Awake()
	{
		this.renderer.material = alternateMaterials[UnityEngine.Random.Range(0, alternateMaterials.Length)];
	}
	public virtual void Main(){}
}
