/*
 * Defines the callbacks a message window gets from AdvMessageWindowManager during setup, reset,
 * state changes and text updates.
 */
using UnityEngine;
using Utage;

/// <summary>
/// 文字列表示用のインターフェース
/// </summary>
public interface IAdvMessageWindow
{
    GameObject gameObject { get; }
    void OnInit(AdvMessageWindowManager windowManager);
    void OnReset();
    void OnChangeCurrent(bool isCurrent);
    void OnChangeActive(bool isActive);

    /// <summary>
    /// Receives the window whose text changed.
    /// </summary>
    void OnTextChanged(AdvMessageWindow window);
}
