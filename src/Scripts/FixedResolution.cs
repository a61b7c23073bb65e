/*
 * Fits every enabled camera into a centred 4:3 area once, at Awake, and fills the leftover bands
 * with copies of m_objBackScissor. A wider screen gets bars on the left and right, a taller one
 * gets bars at the top and bottom. An exactly 4:3 screen is left unchanged.
 */
using UnityEngine;

public class FixedResolution : MonoBehaviour
{
    public GameObject m_objBackScissor;

    void Awake()
    {
        UpdateResolution();
    }

    void UpdateResolution()
    {
        Camera[] Cameras = Camera.allCameras;
        float fWidth = Screen.width / 4f; // set area width 
        float fHeight = Screen.height / 3f; // set area height
        if (fWidth > fHeight) // losscale width
        {
            // This is the fraction of screen width for each side bar. For 1920×1080: fWidth 480,
            // fHeight 360, (480−360)×0.5/480 = 0.125, leaving a centre 0.75 wide, or 1440 px.
            float width = (fWidth - fHeight) * 0.5f;
            width /= fWidth;

            foreach (Camera camera in Cameras)
            {
                // Squeezes each camera's existing rect into the centre band and keeps its relative
                // placement; (Screen.width * width) / Screen.width is just width.
                camera.rect = new Rect(((Screen.width * width) / (Screen.width)) + camera.rect.x * (1.0f - 2.0f * width),
                    camera.rect.y,
                    camera.rect.width * (1.0f - 2.0f * width),
                    camera.rect.height);
            }
            // The prefab must carry a Camera. These copies are made after allCameras was read, so
            // they are not squeezed.
            GameObject l_objScissor = GameObject.Instantiate(m_objBackScissor);
            l_objScissor.GetComponent<Camera>().rect = new Rect(0, 0, ((Screen.width * width) / (Screen.width)), 1.0f);
            GameObject r_objScissor = GameObject.Instantiate(m_objBackScissor);
            r_objScissor.GetComponent<Camera>().rect = new Rect((Screen.width - (Screen.width * width)) / Screen.width, 0, (Screen.width * width) / (Screen.width), 1.0f);

            l_objScissor.transform.parent = this.gameObject.transform;
            r_objScissor.transform.parent = this.gameObject.transform;
        }
        else if (fWidth < fHeight) // losscale height
        {
            float height = (fHeight - fWidth) * 0.5f;
            // Same idea vertically: 1024×1024 gives (341.3−256)×0.5/341.3 = 0.125 for each of the
            // top and bottom bars.
            height /= fHeight;

            foreach (Camera camera in Cameras)
            {
                camera.rect = new Rect(camera.rect.x,
                    ((Screen.height * height) / (Screen.height)) + camera.rect.y * (1.0f - 2.0f * height),
                    camera.rect.width,
                    camera.rect.height * (1.0f - 2.0f * height));
            }

            GameObject d_objScissor = GameObject.Instantiate(m_objBackScissor);
            d_objScissor.GetComponent<Camera>().rect = new Rect(0, 0, 1.0f, (Screen.height * height) / (Screen.height));
            GameObject u_objScissor = GameObject.Instantiate(m_objBackScissor);
            u_objScissor.GetComponent<Camera>().rect = new Rect(0, (Screen.height - (Screen.height * height)) / Screen.height, 1.0f, (Screen.height * height) / (Screen.height));

            d_objScissor.transform.parent = this.gameObject.transform;
            u_objScissor.transform.parent = this.gameObject.transform;
        }
    }
}
