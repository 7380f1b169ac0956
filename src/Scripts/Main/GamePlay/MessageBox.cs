/*
 * Shows the most recent messages as rich text. addMsg queues a message and drops the oldest once
 * msg_limit (2) is reached. A loop started by init redraws the queue every frame, one message per
 * line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour {

	[SerializeField]
	Text msg;
	Queue<string> msgQ = new Queue<string>();
	int msg_limit = 2;
	// Use this for initialization
	public void init () {
		msg.supportRichText = true;
		StartCoroutine (showMsg());
	}
	
	IEnumerator showMsg(){
		string displayString = string.Empty;
		while (true) {
			displayString = string.Empty;
			foreach(string str in msgQ){
				displayString += str + "\n";
			}
			msg.text = displayString;

			yield return null;
		}
	}
	public void addMsg(string str){
        
        if (msgQ.Count == msg_limit)
        {
            msgQ.Dequeue();
        }
       
        SoundManager.playNoticeSound();
		msgQ.Enqueue (str);
	}

}
