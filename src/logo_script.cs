/*
 * Starts loading the scene at build index 1 in the background on Start, but holds its activation
 * so the switch happens only when _logocomplte is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class logo_script : MonoBehaviour
{
    private AsyncOperation async;
    private uint nowprocess;


    // Use this for initialization
    void Start()
    {
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {

        async = Application.LoadLevelAsync(1); 
        // While activation is held, the operation stops near 0.9 progress and isDone stays false,
        // so this yield waits until _logocomplte sets the flag.
        async.allowSceneActivation = false;
        yield return async;
    }
    public void _logocomplte()
    {
        async.allowSceneActivation = true;
    }




}
