/*
 * Quits the application when Escape is pressed, checked once per frame.
 */
using System;

[Serializable]
public class Quit : UnityEngine.MonoBehaviour
{
		public virtual void Update() {
        if (UnityEngine.Input.GetKeyDown("escape"))
            UnityEngine.Application.Quit();
    	}
	public virtual void Main(){}
}
