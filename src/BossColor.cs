/*
 * Gives the boss a random look: SelectRandomBoss shows one of seven head objects and paints the
 * bell, head and body materials and the boss camera background with one colour from myColors.
 * Start and Update are empty, so nothing changes until SelectRandomBoss is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossColor : MonoBehaviour
{
    public Material materialHead;
    public Material materialBell;
    public Material materialBody;

    public Camera bossCamera;

    public Color color;

    /// <summary>
    /// Needs at least 19 entries, because SelectRandomBoss indexes it with values 0 to 18.
    /// </summary>
    public List<Color> myColors = new List<Color>();
    public GameObject head1;
    public GameObject head2;
    public GameObject head3;
    public GameObject head4;
    public GameObject head5;
    public GameObject head6;
    public GameObject head7;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SelectRandomBoss()
    {
        // The integer Random.Range excludes its upper bound, so rand is 0 to 18.
        int rand = Random.Range(0, 19);
        SelectRandomHead();
        color = myColors[rand];
        // Every renderer that uses these material assets takes the new colour.
        materialBell.color = color;
        materialHead.color = color;
        materialBody.color = color;
        bossCamera.backgroundColor = color;

    }
    void SelectRandomHead()
    {
        // All heads are hidden first so that exactly one is active after the switch.
        head1.SetActive(false);
        head2.SetActive(false);
        head3.SetActive(false);
        head4.SetActive(false);
        head5.SetActive(false);
        head6.SetActive(false);
        head7.SetActive(false);

        // Values 0 to 6 map one to one onto head1 to head7.
        int rand = Random.Range(0, 7);
        switch (rand)
        {
            case 0:
                head1.SetActive(true);
                break;
            case 1:
                head2.SetActive(true);
                break;
            case 2:
                head3.SetActive(true);
                break;
            case 3:
                head4.SetActive(true);
                break;
            case 4:
                head5.SetActive(true);
                break;
            case 5:
                head6.SetActive(true);
                break;
            case 6:
                head7.SetActive(true);
                break;
        }
    }
}
