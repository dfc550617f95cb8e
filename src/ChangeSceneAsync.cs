/*
 * Shows a loading UI and, after a one-second wait, loads a scene asynchronously with activation
 * held back, driving a slider from the load progress. Start loads the LoadingSample scene at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChangeSceneAsync : MonoBehaviour
{
    private AsyncOperation sceneAO;

    [SerializeField]
    private GameObject loadingUI;
    [SerializeField]
    private Slider loadingProgbar;
    [SerializeField]
    private Text loadingText;

    /// <summary>
    /// While allowSceneActivation is false, Unity stops progress at 0.9, so this value marks the
    /// load as ready.
    /// </summary>
    private const float LOAD_READY_PERCENTAGE = 0.9f;

    private void Start()
    {
        ChangeScene("LoadingSample");
    }

    public void ChangeScene(string sceneName)
    {
        loadingUI.SetActive(true);
        loadingText.text = "LOADING...";

        StartCoroutine(LoadingSceneRealProgress(sceneName));
    }

    private IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        yield return new WaitForSeconds(1f);
        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        // With activation held back, isDone stays false and the loop keeps running until Space is
        // pressed once the load is ready.
        sceneAO.allowSceneActivation = false;

        while (!sceneAO.isDone)
        {
            loadingProgbar.value = sceneAO.progress;
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
            {
                loadingProgbar.value = 1;
                loadingText.text = "PRESS SPACE TO CONTINUE";
                // The key is polled on each pass, and the coroutine resumes once per frame, so a
                // press is caught in the frame it happens.
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    sceneAO.allowSceneActivation = true;
                }


            }

            Debug.Log(sceneAO.progress);
            yield return null;
        }
    }
}
