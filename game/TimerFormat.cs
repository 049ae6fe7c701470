/*
 * Static helpers for on-screen text: zero-padded mm:ss from seconds, and a font size scaled to the
 * smaller screen side.
 */
using System;
using UnityEngine;

     public class TimerFormat {
    // format to minutes and seconds, mm:ss
   public static string FormatTime(int time){

            System.TimeSpan t = TimeSpan.FromSeconds(time);
            // Hours are dropped, so 3725 seconds gives 02:05.
            string answer = string.Format("{0:D2}:{1:D2}",
                        t.Minutes, 
                        t.Seconds);
            return answer;
         
        }
		
	    public static int getFontSize(int size){
			return  Mathf.Min(Screen.width, Screen.height)/size;


		}

}
