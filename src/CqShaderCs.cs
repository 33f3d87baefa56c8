/*
 * Runs each rendered camera image through mat as a full-screen effect, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CqShaderCs : MonoBehaviour
{
    public Material mat;
    void Start()
    {

    }

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        Graphics.Blit(src, dest, mat);
    }
}
