/*
 * Editor helper that moves a non-unit scale off its object's transform the first time the object
 * is drawn while selected, then removes itself. The mesh and materials move to a new child that
 * carries the old scale, the transform is reset to one, and a box collider's center and size take
 * on the scale instead.
 */
using UnityEngine;

public class FixNonUniformScale : MonoBehaviour
{
    private bool running;

    void OnDrawGizmosSelected()
    {
        // The flag blocks a second run before DestroyImmediate has removed this component.
        if (running) return;
        running = true;

        MakeUniform();

        DestroyImmediate(this);
    }

    public void MakeUniform()
    {
        Vector3 scale = transform.localScale;
        if (scale == Vector3.one) return;

        transform.localScale = Vector3.one;

        MeshRenderer renderer = GetComponent<MeshRenderer>();
        MeshFilter meshFilter = GetComponent<MeshFilter>();

        if (renderer != null)
        {
            Transform container = new GameObject("Renderer").transform;
            if (meshFilter)
            {
                container.gameObject.AddComponent<MeshFilter>().sharedMesh = meshFilter.sharedMesh;
                DestroyImmediate(meshFilter);
            }
            container.gameObject.AddComponent<MeshRenderer>().sharedMaterials = renderer.sharedMaterials;

            container.parent = transform;
            container.localPosition = Vector3.zero;
            container.localRotation = Quaternion.identity;
            // The child takes the old scale so the mesh keeps its look; for example, a (2,1,1)
            // object still appears two units long.
            container.localScale = scale;

            DestroyImmediate(renderer);
        }

        BoxCollider collider = GetComponent<BoxCollider>();

        if (collider != null)
        {
            // Center and size take on the old scale, so the box keeps its world extent and place.
            collider.center = Vector3.Scale(collider.center, scale);
            collider.size = Vector3.Scale(collider.size, scale);
        }
    }
}
