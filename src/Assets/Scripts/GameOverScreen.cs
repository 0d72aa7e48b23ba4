/*
 * Draws the textures of the chosen impressions as a grid of up to 15 cells, five columns by three
 * rows, where entry i*5+j goes to row i and column j.
 */
using UnityEngine;
using System.Collections.Generic;


public class GameOverScreen : MonoBehaviour {
    public static List<Texture> finalImpressions;
    public Texture test;

    void OnGUI(){
        Debug.Log(finalImpressions.Count);
        for (int j = 0; j < 5; j ++)
        {
            for (int i = 0; i < 3; i++)
            {
                if (finalImpressions.Count > i*5 + j) {
                    Debug.Log(j + " " + i);
                    // Each image is 0.625 of a column wide and centred by a 0.1875 margin on both
                    // sides. For example, at a width of 1000 a column is 200 px, so the image
                    // starts 37.5 px into the column and is 125 px wide.
                    GUI.DrawTexture(new Rect(0 + Screen.width / 5 * j + (0.1875f * (Screen.width / 5)), Screen.height / 3 * i, Screen.width / 5 * 0.625f, Screen.height / 3), finalImpressions[i*5 + j]);
                }
            }
        }
        
    }
    
}
