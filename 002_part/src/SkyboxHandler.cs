/*
 * Makes a separately tagged skybox camera follow this camera's rotation and field of view, so the
 * skybox turns and zooms with the view. If no camera has that tag, it logs a message and does
 * nothing.
 */
using UnityEngine;

public class SkyboxHandler : MonoBehaviour {
    private Camera skyBoxCam;
    private Transform skyBoxTrans;

    public SkyboxHandler() { }

    public virtual void Awake()
    {
        if (GameObject.FindWithTag("SkyboxCamera"))
        {
            skyBoxTrans = GameObject.FindWithTag("SkyboxCamera").transform;
            skyBoxCam = this.skyBoxTrans.gameObject.camera;
        }
        else
        {
            GlobalControl.DebugShow("SkyboxHandler was unable to find a skybox camera");
        }
    }

    public virtual void LateUpdate()
    {
        if (this.skyBoxTrans)
        {
            // Copying in LateUpdate picks up any rotation this camera received during Update in
            // the same frame.
            this.skyBoxTrans.rotation = this.transform.rotation;
            this.skyBoxCam.fieldOfView = this.camera.fieldOfView;
        }
    }

    public virtual void Main()
    {
    }
}
