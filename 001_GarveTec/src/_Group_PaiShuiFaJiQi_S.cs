using UnityEngine;
public class _Group_PaiShuiFaJiQi_S : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        Lab3D.isCreating_Group = true;
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update () {
	}

    /// <summary>
    /// Clears the flag that Awake set, after every Update of the frame has run.
    /// </summary>
    void LateUpdate()
    {
        Lab3D.isCreating_Group = false;
    }
}
