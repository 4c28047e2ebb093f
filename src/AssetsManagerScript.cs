/*
 * Copies the two materials set in the inspector into static fields in Awake, so other code can
 * read them without holding a reference to this component.
 */
using UnityEngine;

public class AssetsManagerScript : MonoBehaviour
{
    public Material transparentMaterial_;
    public Material rockMaterial_;

    public static Material transparentMaterialSh_;
    public static Material rockMaterialSh_;

    private void Awake()
    {
        transparentMaterialSh_ = transparentMaterial_;
        rockMaterialSh_ = rockMaterial_;
    }
}
