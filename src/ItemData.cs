using UnityEngine;
/// <summary>
/// Holds no data yet; both Unity callbacks are empty.
/// </summary>
public class ItemData : MonoBehaviour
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
