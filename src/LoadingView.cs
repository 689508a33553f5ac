/*
 * Loads a scene asynchronously behind an optional loading screen. LoadLevel starts the operation,
 * and onUpdate, connected to MonoHelper's update signal, polls it every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingView : UIBaseView
{
    private AsyncOperation _ao;
    private System.Action _callBack;

    private UISpriteAnimation anim;

    public UISlider slider;

    void Awake()
    {
        MonoHelper.instance.updateSignal.Connect(onUpdate);
    }

    private void onUpdate(params object[] parameters)
    {
        if (_ao != null) {
            // Progress of 0.99 or more counts as done; the operation and callback are cleared so
            // the callback runs once before the view hides.
            if (_ao.progress >= 0.99f) {
                _ao = null;
                if (_callBack != null)
                    _callBack();
                _callBack = null;
                Hide();
            }
        }
    }

    public void LoadLevel(string levelName, bool needshow = true, System.Action c = null)
    {
        // Each call replaces the stored callback, so if two loads overlap only the later callback
        // runs.
        _callBack = c;

        if(needshow)
            Show();

        _ao = Application.LoadLevelAsync(levelName);
    }

    IEnumerator Loading(string name)
    {
        print("Loading...");
        yield return StartCoroutine(ILoadLevel(name));

        print("Loading Complete...");
        if (_callBack != null) _callBack();

        Hide();
    }


    public IEnumerator ILoadLevel(string levelName)
    {
        _ao = Application.LoadLevelAsync(levelName);

        // Report how far the level has loaded
        while (!_ao.isDone)
        {
            print("%: " + _ao.progress);
            yield return null;
        }
    }
}
