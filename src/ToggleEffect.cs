/*
 * Plays the button effect while the attached UIToggle is on and stops it when the toggle is off.
 */
using UnityEngine;

[RequireComponent(typeof(ButtonEffectCtrl))]
public class ToggleEffect : MonoBehaviour {
    UIToggle toggle;
    ButtonEffectCtrl btnEffectCtrl;

    void Awake()
    {
        toggle = GetComponent<UIToggle>();
        btnEffectCtrl = GetComponent<ButtonEffectCtrl>();
        if (toggle == null) {
            return;
        }
        // The handler is bound by its name string, so renaming OnToggleChange breaks the link.
        toggle.onChange.Add(new EventDelegate(this, "OnToggleChange"));
    }

    void OnToggleChange() {
        if (toggle.value) {
            btnEffectCtrl.Play();
        } else {
            btnEffectCtrl.Stop();
        }
    }
}
