/*
 * Fits its panel to the screen shape when it starts, and on the done button removes itself and has
 * UIEndingManager load the home scene.
 */
using UnityEngine;

    public class SetYoutubePlayScreen:MonoBehaviour
    {
        [SerializeField]
        private UIEndingManager endMgr;
            
        void Start ()
        {
            this.gameObject.SetActive(true);
            float aspectRatio = (float)Screen.width / Screen.height;
            // A 1920x1080 screen (ratio 1.78) takes this branch with y -535 and x scale z*16/9,
            // while 1024x768 (1.33) gets y -725 and x scale z*4/3; y scale is always set to 1.
            if (aspectRatio > 1.5f) {
                this.transform.localPosition = new Vector3 (transform.localPosition.x, -535f, transform.localPosition.z);
                this.transform.localScale = new Vector3 (transform.localScale.z * 16f / 9f, 1f, transform.localScale.z);
            }else
            {
                this.transform.localPosition = new Vector3 (transform.localPosition.x, -725f, transform.localPosition.z);
                this.transform.localScale = new Vector3 (transform.localScale.z * 4f / 3f, 1f, transform.localScale.z);
            }
        }

        void Update ()
        {
        }

        public void OnClickDoneButton(){
            // Destroy takes effect only after the current frame, so endMgr is still reached.
            Destroy (this.gameObject);
            endMgr.OnDoneYoutube();
        }

    }
