/*
 * Places this object beside the container on gmeYanBo and turns its contact with certain colliders
 * into a reagent change. Start positions and tilts it, and seeds the container with its starting
 * reagent if the scene script has not. Update resets its rotation when clicked on a given layer
 * and, while _YboBangTc is set, keeps it inside a small box around the container. Entering a
 * matching trigger converts part of one reagent into another; entering and leaving both reshuffle
 * the container's random indices and request a full redraw.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_002_YanBoBang_S : MonoBehaviour
{

    public GameObject gmeYanBo;

    public LabObjectChem labYanBo;

    private bool _YboBangTc;

    // Start is called before the first frame update
    void Start()
    {
        // Fixed world start position; the 270° X rotation at the end of Start lays the object
        // down.
        transform.position = new Vector3(0.2078f, 0.018f, 0.0599f);
        foreach (LabObject lo in Lab3D.labObjs)
        {
            if (lo.gmeObj == gmeYanBo)
            {
                labYanBo = lo as LabObjectChem;
                // The scene script may have added the starting reagent already.
                if (labYanBo.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81434)) == -1)
                {
                    labYanBo.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81434), 1.5f);
                }
            }
        }

        transform.localEulerAngles = new Vector3(270f, 0f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (Lab3D.mouseState == 1)
        {
            // On this layer, mouseState 1 resets every angle to zero, undoing the 270° tilt from
            // Start.
            if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            {
                transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            }
        }

        if (_YboBangTc == true)
        {
            float posX = gameObject.transform.position.x;
            float height = gameObject.transform.position.y;
            // X is kept within 0.035 of the container's X, height between 0.01 and 0.2, and Z
            // locked to the container's. With container X at 0.20 and object X at 0.25, X becomes
            // 0.235.
            if (posX < gmeYanBo.transform.position.x - 0.035f)
            {
                posX = gmeYanBo.transform.position.x - 0.035f;
            }
            if (posX > gmeYanBo.transform.position.x + 0.035f)
            {
                posX = gmeYanBo.transform.position.x + 0.035f;
            }
            if (height < 0.01f)
            {
                height = 0.01f;
            }
            if (height > 0.2f)
            {
                height = 0.2f;
            }
            gameObject.transform.position = new Vector3(posX, height, gmeYanBo.transform.position.z);
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81470)) == true)
        {
            // Each matching contact moves 0.05 from the first reagent to the second, so 1.5 drops
            // to 1.45. A remainder of 0.05 or less is never moved because the test is strict.
            for (int i = 0; i < labYanBo.chemContainer.yp.Count; i++)
            {
                if (labYanBo.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81434))
                {
                    if (labYanBo.chemContainer.yp_mol[i] > 0.05f)
                    {
                        labYanBo.chemContainer.yp_mol[i] -= 0.05f;
                        labYanBo.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81500), 0.05f);
                    }
                }
            }

            // Fresh values from 0 to 300 for randomIndexFM and the ten randomIndexKL slots vary
            // the drawn pattern, so randomIndexKL must hold at least 10 entries.
            labYanBo.labRongQi.randomIndexFM = (int)(Random.value * 300);

            for (int kl = 0; kl < 10; kl++)
            {
                labYanBo.labRongQi.randomIndexKL[kl] = (int)(Random.value * 300);
            }
            // These three flags ask the container to rebuild all its visuals and its solid
            // contents.
            labYanBo.labRongQi.isReDrawAll = true;
            labYanBo.labRongQi.isReDrawSolid = true;
            labYanBo.labRongQi.isNeedInitSolid = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81470)) == true)
        {
            // Leaving the trigger only redraws; no reagent amounts change.
            labYanBo.labRongQi.randomIndexFM = (int)(Random.value * 300);

            for (int kl = 0; kl < 10; kl++)
            {
                labYanBo.labRongQi.randomIndexKL[kl] = (int)(Random.value * 300);
            }
            labYanBo.labRongQi.isReDrawAll = true;
            labYanBo.labRongQi.isReDrawSolid = true;
            labYanBo.labRongQi.isNeedInitSolid = true;
        }
    }
}
