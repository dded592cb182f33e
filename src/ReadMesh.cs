/*
 * Editor context-menu command that logs the vertex count of the assigned mesh.
 */
using UnityEngine;

public class ReadMesh : MonoBehaviour {
    public MeshFilter mesh;


    [ContextMenu("Count point in mesh")]
    public void CountMesh() {
        Debug.Log( mesh.sharedMesh.vertexCount );
    }
}
