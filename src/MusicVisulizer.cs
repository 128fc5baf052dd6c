/*
 * Builds a row of bar meshes, optionally bent into a circle, and each frame rescales and recolours
 * them from the spectrum of the AudioSource while running a voiced quiz on that same source. Start
 * schedules the rules clip and then the first question. From then on, each left or right arrow
 * press scores the current question into one of four counters and plays the next clip. After the
 * last clip is answered, Result plays the fanfare. Three seconds later Faculty picks the counter
 * with the strict maximum and plays the matching verdict clip.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicVisulizer : MonoBehaviour
{
    private enum ControlAxis
    {
        x,
        y,
        z
    }

    [SerializeField] private float multiplier = 100;
    [SerializeField] private float barsHeight = 10;
    /// <summary>
    /// damping is the Lerp fraction applied each frame to both scale and colour, so 0.25 closes a
    /// quarter of the remaining gap per frame and the smoothing speed depends on frame rate.
    /// </summary>
    [SerializeField, Range(0, 1)] private float damping = .25f;
    [SerializeField, Range(2, 128), Tooltip("Используйте значение кратное 2")] private int barCount = 32;
    [SerializeField] private float barSize = 1;
    [SerializeField] private bool drawCircle = true;
    [SerializeField] private bool showColors = true;

    [SerializeField] private ControlAxis controlScale;
    [SerializeField] private Color high;
    [SerializeField] private Color middle;
    [SerializeField] private Color low;

    [SerializeField] private AudioSource audioSource;
    [SerializeField] private MeshRenderer barSample;
    /// <summary>
    /// Filled by CreateBars in Start; Visulization reads one spectrum bin per bar every frame.
    /// </summary>
    private MeshRenderer[] bars;

    [SerializeField, Tooltip("Здесь добавить свои голосовые записи для проигрывания")]
    private AudioClip[] audioClips;

    [SerializeField, Tooltip("Итоговое решение шляпы!")]
    private AudioClip[] totalResultAudio;

    [Tooltip("Аудио правило!")] public AudioClip _rules;
    [Tooltip("Фанфары!")] public AudioClip fanfares;
    /// <summary>
    /// Gates the arrow keys in Update; it becomes true only when FirstQuestion plays, so presses
    /// during the rules are ignored.
    /// </summary>
    private bool isChek;
    private int endResult;
    /// <summary>
    /// GetSpectrumData needs a power-of-two length between 64 and 8192; only the first barCount
    /// bins, the lowest frequencies, are read.
    /// </summary>
    float[] musicData = new float[1024];
    /// <summary>
    /// Both the starting thickness of every bar along the controlled axis and the lower clamp in
    /// Visulization, so a bar never reaches zero scale.
    /// </summary>
    private float min = 0.01f;

    /// <summary>
    /// -1 means nothing answered yet; each answer pre-increments it, so the first press scores
    /// question 0.
    /// </summary>
    int index = -1;
    /// <summary>
    /// Counters start from inspector values and are only compared with each other in Faculty.
    /// </summary>
    [SerializeField] private int cogtevran;
    [SerializeField] private int griffindor;
    [SerializeField] private int slizerin;
    [SerializeField] private int puffenduy;


    /// <summary>
    /// Генерация полос
    /// </summary>
    private void CreateBars()
    {
        // Centres the row on x = 0: with 32 bars of size 1, pos starts at -16 and the bars sit at
        // -16 through 15.
        var pos = -(barCount * barSize) / 2;
        bars = new MeshRenderer[barCount];
        for (int i = 0; i < barCount; i++)
        {
            var newBar = Instantiate(barSample, transform);
            // This is a world position, so the row ignores this object's own position unless
            // DrawCircle later moves the bars around it.
            newBar.transform.position = new Vector3(pos, 0, 0);
            // Only the controlled axis is flattened to min; the other two axes keep the sample's
            // scale.
            if (controlScale == ControlAxis.x)
                newBar.transform.localScale =
                    new Vector3(min, newBar.transform.localScale.y, newBar.transform.localScale.z);
            else if (controlScale == ControlAxis.y)
                newBar.transform.localScale =
                    new Vector3(newBar.transform.localScale.x, min, newBar.transform.localScale.z);
            else
                newBar.transform.localScale =
                    new Vector3(newBar.transform.localScale.x, newBar.transform.localScale.y, min);
            bars[i] = newBar;
            pos += barSize;
        }
    }

    private void Start()
    {
        // Replaces whatever was assigned in the inspector with this object's own AudioSource.
        audioSource = GetComponent<AudioSource>();
        // Must run before DrawCircle and before the first Update, because both index bars.
        CreateBars();
        if (drawCircle)
        {
            DrawCircle(transform.position, bars);
        }

        // Rules starts at 2 s and FirstQuestion replaces it at 12 s on the same AudioSource, so a
        // rules clip longer than ten seconds is cut off.
        Invoke(nameof(Rules), 2f);
        Invoke(nameof(FirstQuestion), 12f); //Начало опроса 
    }

    private void Rules()
    {
        audioSource.clip = _rules;
        audioSource.Play();
    }

    private void FirstQuestion()
    {
        audioSource.clip = audioClips[0];
        audioSource.Play();
        isChek = true;
    }

    private void Update()
    {
        Visulization();
        // The arrows are the two answers; both advance to the next question and differ only in the
        // sign they apply.
        if (isChek && Input.GetKeyDown(KeyCode.LeftArrow))
        {
            ChangeSoundForth(); //1 - й ответ = +1 
        }

        if (isChek && Input.GetKeyDown(KeyCode.RightArrow))
        {
            ChangeSoundBack(); //2-ой Ответ= -1
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space reloads build index 0; Escape quits on key release.
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    #region Голосые записи

    void ChangeSoundForth()
    {
        index++;
        // Result only starts the fanfare here, and Faculty reads the counters three seconds later,
        // so this press's score is still counted. With 20 clips, the 20th press gives index 19 and
        // triggers it.
        if (index == audioClips.Length - 1)
        {
            Result();
        }
        
        // Questions cycle through the counters by index mod 4 (griffindor, puffenduy, cogtevran,
        // slizerin). This key adds one, except at index 5, where it subtracts one; indexes above
        // 19 change nothing.
        switch (index)
        {
            case 0:
                griffindor += 1;
                break;
            case 1:
                puffenduy += 1;
                break;
            case 2:
                cogtevran += 1;
                break;
            case 3:
                slizerin += 1;
                break;
            case 4:
                griffindor += 1;
                break;
            case 5:
                puffenduy -= 1;
                break;
            case 6:
                cogtevran += 1;
                break;
            case 7:
                slizerin += 1;
                break;
            case 8:
                griffindor += 1;
                break;
            case 9:
                puffenduy += 1;
                break;
            case 10:
                cogtevran += 1;
                break;
            case 11:
                slizerin += 1;
                break;
            case 12:
                griffindor += 1;
                break;
            case 13:
                puffenduy += 1;
                break;
            case 14:
                cogtevran += 1;
                break;
            case 15:
                slizerin += 1;
                break;
            case 16:
                griffindor += 1;
                break;
            case 17:
                puffenduy += 1;
                break;
            case 18:
                cogtevran += 1;
                break;
            case 19:
                slizerin += 1;
                break;
        }

        // After the last answer there is no next clip: the fanfare that Result started plays on.
        if (index + 1 < audioClips.Length)
        {
            // index + 1 is the clip after the question just answered.
            audioSource.clip = audioClips[index + 1];
            audioSource.Play();
        }
    }

    void ChangeSoundBack()
    {
        // Same progression as ChangeSoundForth with every sign reversed, so the two answers to one
        // question differ by two points on its counter.
        index++;
        if (index == audioClips.Length - 1)
        {
            Result();
        }
        switch (index)
        {
            case 0:
                griffindor -= 1;
                break;
            case 1:
                puffenduy -= 1;
                break;
            case 2:
                cogtevran -= 1;
                break;
            case 3:
                slizerin -= 1;
                break;
            case 4:
                griffindor -= 1;
                break;
            case 5:
                puffenduy += 1;
                break;
            case 6:
                cogtevran -= 1;
                break;
            case 7:
                slizerin -= 1;
                break;
            case 8:
                griffindor -= 1;
                break;
            case 9:
                puffenduy -= 1;
                break;
            case 10:
                cogtevran -= 1;
                break;
            case 11:
                slizerin -= 1;
                break;
            case 12:
                griffindor -= 1;
                break;
            case 13:
                puffenduy -= 1;
                break;
            case 14:
                cogtevran -= 1;
                break;
            case 15:
                slizerin -= 1;
                break;
            case 16:
                griffindor -= 1;
                break;
            case 17:
                puffenduy -= 1;
                break;
            case 18:
                cogtevran -= 1;
                break;
            case 19:
                slizerin -= 1;
                break;
        }
        if (index + 1 < audioClips.Length)
        {
            audioSource.clip = audioClips[index + 1];
            audioSource.Play();
        }
    }

    #endregion

    #region Визуализация полос (Загрузочный Клиент)

    private void DrawCircle(Vector3 center, MeshRenderer[] array)
    {
        // R = n / (2π) × barSize makes the circumference n × barSize, so arc spacing matches the
        // row spacing; 32 bars of size 1 give R ≈ 5.09 and a step of 11.25°.
        var R = array.Length / Mathf.PI / 2 * barSize;
        var angleStep = 360f / array.Length;
        // The angle starts at one step, so the first bar sits at 11.25° for 32 bars and the last
        // lands on 360°, the same spot as 0°.
        var angle = angleStep;
        for (int i = 0; i < array.Length; i++)
        {
            var phi = angle * Mathf.PI / 180f;
            var x = center.x + R * Mathf.Cos(phi);
            var z = center.z + R * Mathf.Sin(phi);
            // Bars lie in the horizontal XZ plane at the center's height.
            array[i].transform.position = new Vector3(x, center.y, z);
            angle += angleStep;
        }
    }

    private void Visulization()
    {
        float val = 0f;
        // Channel 0 with a triangle window; the data reflects whichever clip is currently playing
        // on audioSource.
        audioSource.GetSpectrumData(musicData, 0, FFTWindow.Triangle);
        for (int i = 0; i < bars.Length; i++)
        {
            // For example, a bin of 0.05 × 100 gives 5, inside [0.01, 10]; a bin of 0.2 gives 20
            // and is clamped to barsHeight.
            val = musicData[i] * multiplier;
            val = Mathf.Clamp(val, min, barsHeight);
            // Only the controlled axis moves toward val, by the damping fraction of the remaining
            // gap.
            if (controlScale == ControlAxis.x)
                bars[i].transform.localScale =
                    Vector3.Lerp(bars[i].transform.localScale,
                        new Vector3(val, bars[i].transform.localScale.y, bars[i].transform.localScale.z), damping);
            else if (controlScale == ControlAxis.y)
                bars[i].transform.localScale =
                    Vector3.Lerp(bars[i].transform.localScale,
                        new Vector3(bars[i].transform.localScale.x, val, bars[i].transform.localScale.z), damping);
            else
                bars[i].transform.localScale =
                    Vector3.Lerp(bars[i].transform.localScale,
                        new Vector3(bars[i].transform.localScale.x, bars[i].transform.localScale.y, val), damping);

            if (showColors)
            {
                // The colour band uses the clamped target height, not the current smoothed scale:
                // val 5 with barsHeight 10 gives 0.5, which is middle.
                bars[i].material.color = Color.Lerp(bars[i].material.color, GetColor(val / barsHeight), damping);
            }
        }
    }

    private Color GetColor(float value)
    {
        // Thresholds are exclusive: exactly 0.75 gives middle and exactly 0.35 gives low.
        if (value > 0.75f)
            return high;
        if (value > 0.35f)
            return middle;
        return low;
    }

    #endregion

    #region Рассчеты факультетов

    void Result()
    {
        audioSource.clip = fanfares;
        audioSource.Play();
        // The fanfare plays for three seconds before Faculty replaces it with the verdict clip.
        Invoke(nameof(Faculty), 3f);
    }

    void Faculty()
    {
        // A house wins only with a strict maximum. Any tie at the top falls to the random branch,
        // where Range(0, 4) yields 0 to 3 and picks among all four houses, not only the tied ones.
        if (griffindor > puffenduy && griffindor > cogtevran && griffindor > slizerin)
            endResult = 0; // Griffindor
        else if (puffenduy > griffindor && puffenduy > cogtevran && puffenduy > slizerin)
            endResult = 1; //puffenduy;
        else if (cogtevran > griffindor && cogtevran > puffenduy && cogtevran > slizerin)
            endResult = 2; //Cogtevran;
        else if (slizerin > griffindor && slizerin > puffenduy && slizerin > cogtevran)
            endResult = 3; //slizerin;
        else
            endResult = UnityEngine.Random.Range(0, 4) ;
        // endResult indexes totalResultAudio directly, so it needs four clips in the order
        // griffindor, puffenduy, cogtevran, slizerin.
        switch (endResult)
        {
            
            case 0:
                audioSource.clip = totalResultAudio[0];
                audioSource.Play();
                break;
            case 1:
                audioSource.clip = totalResultAudio[1];
                audioSource.Play();
                break;
            case 2:
                audioSource.clip = totalResultAudio[2];
                audioSource.Play();
                break;
            case 3:
                audioSource.clip = totalResultAudio[3];
                audioSource.Play();
                break;
        }
    }

    #endregion
}
