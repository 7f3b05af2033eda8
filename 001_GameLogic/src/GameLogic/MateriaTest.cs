/*
 * A debug component draws two on-screen buttons that switch a character's skinned mesh to a red
 * tint and rim highlight and then restore it. The first change looks for the first child renderer
 * that has a mesh, keeps it in smr and saves the original tint, rim colour and rim intensity once,
 * in isSave. Later changes overwrite the colours again, and ResetMat writes the saved values back.
 */
using UnityEngine;
using GameLogic;


namespace GameLogic
{
    public class MateriaTest : MonoBehaviour
    {
        /// <summary>
        /// Decides what the next press of Change does: false applies the highlight and true
        /// restores it.
        /// </summary>
        bool haset = false;
        SkinnedMeshRenderer smr = null;
        /// <summary>
        /// Makes sure the original values are saved only once, so a second ChageMat call cannot
        /// replace them with the red highlight.
        /// </summary>
        bool isSave = false;
        Color preTint;
        Color preRim;
        float preRimIntensity;

        void OnGUI()
        {
            if (GUI.Button(new Rect(0, 0, 90, 30), "Change"))
            {
                if (!haset)
                {
                    haset = true;
                    ChageMat();
                }
                else
                {
                    haset = false;
                    ResetMat();
                }
            }

            // Reset restores the colours but leaves haset unchanged, so after Change then Reset,
            // the next Change press calls ResetMat once more and sets haset back to false.
            if (GUI.Button(new Rect(100, 0, 90, 30), "Reset"))
            {
                ResetMat();
            }
        }

        public void ChageMat()
        {
            if (smr == null)
            {
                SkinnedMeshRenderer[] smrs = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                for (int i = 0; i < smrs.Length; ++i)
                {
                    // Renderers with no shared mesh are skipped, and the first one with a mesh is
                    // cached, so later calls do not search again.
                    if (smrs[i].sharedMesh)
                    {
                        smr = smrs[i];
                        Debug.LogError(smr.material.GetHashCode() + "*");
                        break;
                    }
                }
            }

            if (!isSave)
            {
                isSave = true;
                preTint = smr.material.GetColor("_TintColor");
                preRim = smr.material.GetColor("_RimColor");
                preRimIntensity = smr.material.GetFloat("_RimIntensity");
            }

            smr.material.SetColor("_TintColor", Color.red);
            smr.material.SetColor("_RimColor", Color.red);
            smr.material.SetFloat("_RimIntensity", 30f);

            Debug.LogError(smr.material.GetHashCode());
        }

        public void ResetMat()
        {
            // Until ChageMat has found a renderer there is nothing to restore, and the saved
            // colours still hold their default values.
            if (smr == null)
            { return; }

            smr.material.SetColor("_TintColor", preTint);
            smr.material.SetColor("_RimColor", preRim);
            smr.material.SetFloat("_RimIntensity", preRimIntensity);

            Debug.LogError(smr.material.GetHashCode());
        }
    }
}
