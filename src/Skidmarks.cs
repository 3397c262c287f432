using System;
using UnityEngine;

/// <summary>
/// Keeps the cars' skid marks, at most maxMarks of them, the oldest overwritten. Each mark knows
/// the mark before it on the same wheel (-1 where a new track begins). Drawing them is the
/// renderer's part.
/// </summary>
[Serializable]
public class Skidmarks:MonoBehaviour
{
	[Serializable]
	public class MarkSection
	{
		public Vector3 pos;
		public Vector3 normal;
		public float intensity;
		public int lastIndex;
	}

	public int maxMarks=1024;

	[NonSerialized]
	public MarkSection[] skidmarks;
	private int numMarks=0;

	public virtual void Awake () {
		skidmarks=new MarkSection[maxMarks];
	}

	// Keeps one mark and returns its index, which the wheel hands back with its next mark.
	public virtual int AddSkidMark (Vector3 pos, Vector3 normal, float intensity, int lastIndex) {
		int index=numMarks%maxMarks;
		MarkSection mark=new MarkSection();
		mark.pos=pos;
		mark.normal=normal;
		mark.intensity=intensity;
		mark.lastIndex=lastIndex;
		skidmarks[index]=mark;
		numMarks++;
		return index;
	}

	public virtual void Main () {}
}
