using UnityEngine;

/// <summary>
/// Empty MonoBehaviour with no behaviour of its own.
/// </summary>
public class ballTest : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
