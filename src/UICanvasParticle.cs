/*
 * Spawns short-lived particle effects on a UI canvas. setup must run first, to load the prefabs
 * from the par2 resources folder. Each OnActivePar clones a random prefab at the next trans
 * position and destroys it after 2 seconds. Calls stop once count reaches the prefab count, so
 * trans needs at least that many entries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICanvasParticle : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> particles;
    private string path = "par2";
    public Transform[] trans;

    private byte count;

    public void setup()
    {
        particles = Config.LoadAllGameObjectsFromResouces(path).ToList();

        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].SetActive(false);
        }
    }

    public void OnActivePar()
    {
        if(count >= particles.Count)
        {
            return;
        }

         int index = Random.Range(0, particles.Count);

        GameObject goParticle = Object.Instantiate<GameObject>(particles[index]);

        goParticle.transform.SetParent(gameObject.transform);
        goParticle.GetComponent<Transform>().localPosition = trans[count].localPosition;

        var psList = goParticle.GetComponentsInChildren<ParticleSystem>(true);

        for (int i = 0; i < psList.Length; i++)
        {
            var main = psList[i].main;
            // Unscaled time keeps the effect playing while Time.timeScale is 0.
            main.useUnscaledTime = true;

            psList[i].Clear();
            psList[i].Play();
        }

        goParticle.SetActive(true);

        Object.Destroy(goParticle, 2f);

        count += 1;
    }
}
