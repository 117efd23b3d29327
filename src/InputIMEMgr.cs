/*
 * Each frame, shows the IME's uncommitted composition text in a separate Text with a background
 * image placed under the input field, and hides both when there is no pending composition.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputIMEMgr : MonoBehaviour
{

    [SerializeField]
    private Text showText;
    [SerializeField]
    private InputField inputName;
    [SerializeField]
    private Image textboxImg;

    void Start()
    {

    }

    void Update()
    {
        string compositionInput = Input.compositionString;
        string committedInput = Input.inputString;
        
        // When nothing is being composed and nothing was typed this frame, both strings are empty
        // and equal, so the preview is hidden.
        if (compositionInput != committedInput)
        {
            inputName.placeholder.GetComponent<Text>().text = string.Empty;
            showText.transform.localScale = Vector3.one;
            showText.text = compositionInput;
            // Offsets are in localPosition units: the preview sits 50 below the field's text and
            // its image 10 above the preview.
            showText.transform.localPosition = new Vector3(
                                                inputName.textComponent.transform.localPosition.x,
                                                inputName.textComponent.transform.localPosition.y-50,
                                                inputName.textComponent.transform.localPosition.z);
            textboxImg.transform.localScale = Vector3.one;
            textboxImg.transform.localPosition = new Vector3(
                                                showText.transform.localPosition.x,
                                                showText.transform.localPosition.y+10,
                                                showText.transform.localPosition.z
                                                );
        }
        else
        {
            // Scaling to zero hides them but leaves the objects active, so restoring the scale on
            // a later frame shows them again.
            showText.transform.localScale = Vector3.zero;
            textboxImg.transform.localScale = Vector3.zero;
        }
    }

}
