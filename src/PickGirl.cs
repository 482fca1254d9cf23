/*
 * Plays a pickup scene: the girl walks away and the spider-man figure plays an injured animation.
 * After 8 seconds it stands up again, and the van, man, girl and this object are turned off. The
 * panel is turned on at the start and again when the 8 seconds end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickGirl : MonoBehaviour
{
    public GameObject girl, van, man, spider,panel;
    

    public void PickGirlFunction() 
    {
        girl.GetComponent<hoMove>().StartMove();
        girl.GetComponent<Animator>().Play("walk");
        spider.GetComponent<Animator>().Play("injured");

        StartCoroutine(enableSpider());
        StartCoroutine(DisableGirlPlusCar());
        panel.SetActive(true);
    }

    IEnumerator enableSpider()
    {
        yield return new WaitForSeconds(8);
        panel.SetActive(true);
        spider.GetComponent<Animator>().Play("stand");
    }

    IEnumerator DisableGirlPlusCar()
    {
        yield return new WaitForSeconds(8);
        van.SetActive(false);
        man.SetActive(false);
        girl.SetActive(false);
        gameObject.SetActive(false);
    }
}
