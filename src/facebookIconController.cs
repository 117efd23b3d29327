using UnityEngine;

/// <summary>
/// Facebook icon controller.
/// Facebookのボタンのコントロールをするスクリプトです
/// </summary>
public class facebookIconController : MonoBehaviour
{
    /// <summary>
    /// Deactivates its own object; Start runs only once per component.
    /// </summary>
    void Start() {
        this.gameObject.SetActive(false);
    }

    void Update() {

    }
}
