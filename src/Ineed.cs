/*
 * Runs a shopping round: on start each Image under the canvas becomes a priced buy button, a list
 * of 3 to 6 of their sprites is picked, and the budget is set to the cheapest total for that list.
 * TryBuy charges each click, crosses off a matching entry, and ends the round won when the list
 * empties or lost when money runs out.
 */
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Ineed : MonoBehaviour
{
    public  Transform   canvas;
    public  Text        txt_price;
    public  Text        txt_money;
    public  int         money;
    public  int         Cost;


	public List<Sprite> 	img_need;
	public List<int>    	Price;
	public List<Sprite> 	img;
	public List<Image> 		button;
	public List<Image> 		listneed;
	IEnumerator Start ()
	{
        yield return new WaitForSeconds(0.1f);
		// Seeding with the level number makes the prices and the list repeat for the same level.
		Random.InitState(GameManager.me.inlevel);
		int cc = 0;
		foreach (Image col in canvas.GetComponentsInChildren<Image>()) {
			img.Add (col.sprite);
			button.Add (col);
			// A copy made each pass, so every listener keeps its own index instead of the final
			// value of cc.
			int _i = cc;
			col.GetComponent<Button> ().onClick.AddListener (
                delegate {
					TryBuy (_i);
				}
			);
			// The index as the name lets the trigger handlers look up Price by collider name.
			col.gameObject.name = _i.ToString();
			// Integer Range excludes its maximum, so level 0 gives prices from 1 to 9.
			Price.Add ( Random.Range (GameManager.me.inlevel+1,(GameManager.me.inlevel+1)*10));
			cc++;
        }

		// Gives 3 to 6 entries, and the same sprite may be picked more than once.
		int listcount = Random.Range(3,7);
		int total = 0;
		for (int i = 0; i < listcount; i++) {
			int r =  Random.Range (0, img.Count);
			listneed [i].gameObject.SetActive (true);
			listneed [i].sprite = img [r];
			img_need.Add (img [r]);
        }
        foreach (Sprite c in img_need)
        {
            // Starts above any price here, so a sprite shown on two buttons counts at the lower
            // price.
            int cost = 10000;
            for  (int j = 0; j < button.Count; j++)
            {
                if (c == button[j].sprite && cost> Price[j])
                {
                    cost = Price[j];
                }
            }
            total += cost;
        }
        Debug.Log("Total Price" + total);
        money = total;
        txt_money.text = money.ToString();
	}

    public void TryBuy(int who)
    {
        Debug.Log("trybuy" + who);
        button[who].gameObject.SetActive(false);


        // The bought button comes back after one second, so an item can be bought again.
        StartCoroutine("After", button[who].gameObject);
		Sonman.me.play_sound(Sonnore.buy);

        int ineed = -1;
		for (int j = 0; j < img_need.Count; j++) {
			if (img_need [j] ==  button [who].gameObject.GetComponent<Image>().sprite) {
				ineed = j;
			}
		}
        
        Debug.Log("ineed" + ineed);
        if (ineed !=-1)
        {
            for (int j = 0; j < listneed.Count; j++)
            {
                if (listneed[j].gameObject.activeSelf && listneed[j].GetComponent<Image>().sprite == button[who].gameObject.GetComponent<Image>().sprite)
                {
                    listneed[j].gameObject.SetActive(false);
					img_need.Remove (button [who].gameObject.GetComponent<Image>().sprite);
                    break;
                }
            }
        }
        // The price is charged even when the item is not on the list.
        money -= Price[who];
        txt_money.text = money.ToString();
        if ( img_need.Count==0)
        {
            easy.me.youwin = true;
            easy.me.finish("you Win");
        }
        // Buying everything at its cheapest leaves money at exactly 0, which is a win, not a loss.
        else if (money<= 0)
        {
            easy.me.finish("you lose");
        }
    }


    public  IEnumerator After (GameObject obj)
    {
        yield return new WaitForSeconds(1);
        obj.SetActive(true);

    }
    

	void Update ()
    {
		
	}

	public void OnTriggerEnter (Collider other)
	{
        // int.Parse throws if the collider's name is not a number.
        int who = int.Parse(other.name);
        Debug.Log("OnTriggerEnter" + who);
        txt_price.text  = Price[who].ToString();
	}

    public void OnTriggerExit(Collider other)
    {
        int who = int.Parse(other.name);
        Debug.Log("OnTriggerExit" + who);
    }
}
