/*
 * Displays the player's star progress as a count, a total and a filled bar. It also plays a star
 * shine effect, which is switched off on enable and can stop itself after a delay.
 * FlyStar_Coroutine must be started by a caller; it flies a star between two points and then plays
 * a one-second shine.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents a colored pending bar which shows the progres of a player.
/// </summary>
public class PlayerProgress : MonoBehaviour
{
    private const float DEFAULT_STAR_MOVE_SPEED = 400.0f;

    [SerializeField]
    private Text m_ProgressText;
    [SerializeField]
    private Text m_TotalText;
    [SerializeField]
    private Image m_Progress;
    [SerializeField]
    private DynamicMaterialAnimator m_StarShine;
    [SerializeField]
    private GameObject m_StarMovePrefab;

    private void OnEnable()
    {
        m_StarShine.enabled = false;
    }

    public void Set(int finished, int total)
    {
        m_ProgressText.text = finished.ToString();
        m_TotalText.text = total.ToString();
        // The cast makes the fill a fraction, e.g. 12 of 48 gives 0.25; total must not be zero.
        m_Progress.fillAmount = (float)finished / total;
    }

    public void PlayStarShine(float duration = 0)
    {
        m_StarShine.enabled = true;

        // A duration of 0 leaves the shine on until it is disabled again, for example by OnEnable.
        if (duration != 0)
            StartCoroutine(StopStarShine(duration));
    }

    /// <summary>
    /// Coroutine responsible for animating the flying star.
    /// </summary>
    public IEnumerator FlyStar_Coroutine(Vector3 fromPos, Vector3 desiredPos, float moveSpeed = DEFAULT_STAR_MOVE_SPEED)
    {
        // Initialize the star.
        GameObject starGo = Instantiate(m_StarMovePrefab, transform);
        Transform starTransform = starGo.transform;
        Image starImg = starGo.GetComponent<Image>();
        ParticleSystem.EmissionModule effect = starGo.GetComponentInChildren<ParticleSystem>().emission;

        while (Vector3.Distance(fromPos, desiredPos) > 0.1f)
        {
            // Moves a local copy of fromPos at moveSpeed units per second, multiplied by the
            // canvas scale.
            fromPos = (Vector3.MoveTowards(fromPos, desiredPos, moveSpeed * Time.deltaTime * CanvasScalerCustom.Instance._CanvasScaleX));
            starTransform.position = fromPos;
            yield return null;
        }

        // On arrival the image and emission turn off, but existing particles keep playing until
        // Destroy removes the star two seconds later.
        starImg.enabled = false;
        effect.enabled = false;
        PlayStarShine(1.0f);

        // Destroy the star after finish and a little time for the particles to clear.
        Destroy(starGo, 2.0f);
    }

    private IEnumerator StopStarShine(float delay)
    {
        yield return new WaitForSeconds(delay);
        m_StarShine.enabled = false;
    }
}
