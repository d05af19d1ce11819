/*
 * Advances the sky controller's time of day each frame and switches between day and night. On each
 * switch it blends the water material's top and bottom colours over maxTransitionTime seconds.
 * Other scripts read instance, which is set in Start, and call NightTime to decide when it is
 * dark.
 */
using UnityEngine;
using UnityEngine.AzureSky;

public class GameTime : MonoBehaviour
{
    /// <summary>
    /// Timeline units added per real second; at 0.2, going from 6 to 17 takes 55 seconds.
    /// </summary>
    public float timeSpeed = 0.2f;
    public float dayNightLerp = 0.0f;

    public bool isDay = true;

    private AzureTimeController azureTimeController;

    private static GameTime s_instance;
    public static GameTime instance
    {
        get { return s_instance; }
    }

    public bool inTransition = false;
    public float transitionTime = 0f;
    public float maxTransitionTime = 10.0f;

    public Material waterMaterial;

    [Space(10)]
    public Color dayWaterTopColor;
    public Color dayWaterBotColor;
    [Space(10)]
    public Color nightWaterTopColor;
    public Color nightWaterBotColor;

    private void Start()
    {
        // Because instance is set in Start rather than OnEnable, code that reads it from another
        // Awake or OnEnable can see null.
        s_instance = this;
        azureTimeController = GetComponent<AzureTimeController>();
        // Starting at 5.95 while isDay is true makes the first Update start a night blend. About
        // 0.25 seconds later at timeSpeed 0.2 the timeline passes 6, and a day blend starts.
        azureTimeController.timeline = 5.95f;
    }

    void Update()
    {
        azureTimeController.timeline += Time.deltaTime * timeSpeed;

        // Day is strictly between 6 and 17, while NightTime means below 6 or above 18, so from 17
        // to 18 it is neither day here nor night there.
        bool newIsDay = azureTimeController.timeline < 17f && azureTimeController.timeline > 6f;
        if (newIsDay != isDay)
        {
            isDay = newIsDay;
            inTransition = true;
            // A switch in the middle of a blend restarts from zero, so the water jumps to the full
            // starting colour of the new blend.
            transitionTime = 0.0f;
        }

        if (inTransition)
        {
            transitionTime += Time.deltaTime;
            if (transitionTime > maxTransitionTime)
            {
                inTransition = false;
                transitionTime = maxTransitionTime;
            }

            // lerp runs from 0 to 1; at a transitionTime of 2.5 with the default maximum of 10, it
            // is 0.25.
            float lerp = transitionTime / maxTransitionTime;

            if (isDay)
            {
                waterMaterial.SetColor("_ColorTop", LerpColor(nightWaterTopColor, dayWaterTopColor, lerp));
                waterMaterial.SetColor("_ColorBot", LerpColor(nightWaterBotColor, dayWaterBotColor, lerp));
            }
            else
            {
                waterMaterial.SetColor("_ColorTop", LerpColor(dayWaterTopColor, nightWaterTopColor, lerp));
                waterMaterial.SetColor("_ColorBot", LerpColor(dayWaterBotColor, nightWaterBotColor, lerp));
            }
        }
    }

    Color LerpColor(Color a, Color b, float t)
    {
        return Color.Lerp(a, b, t);
    }

    public bool NightTime()
    {
        // The comparisons are strict, so a timeline of exactly 6 or exactly 18 is not night.
        return azureTimeController.timeline > 18f || azureTimeController.timeline < 6f;
    }
}
