/*
 * Fills in a Conversation's opening lines: a greeting chosen from the local clock hour and, when a
 * best room number is stored, two lines about that run.
 */
using System;
using UnityEngine;

[Serializable]
public class Scorekeeper : MonoBehaviour {

    public Conversation conversation;

    public new virtual void PrepareConversation() {
        DateTime now = DateTime.Now;
        string time = null;
        // Hours 6 to 11 give morning and 12 to 17 give afternoon; hours 0 to 5 and 18 to 23 fall
        // to evening, so 17:59 is afternoon and 18:00 is evening.
        if ( now.Hour >= 6 && now.Hour < 12 ) {
            time = "morning";
        }
        else if ( now.Hour >= 12 && now.Hour < 18 ) {
            time = "afternoon";
        }
        else {
            time = "evening";
        }
        conversation.sentences[0].words = "Good " + time + ", sir.";
        int highScoreRoomNumber = PlayerPrefs.GetInt("highScoreRoomNumber");
        if ( highScoreRoomNumber != 0 ) {
            conversation.sentences[1].words = "On your best run, you reached Room " + highScoreRoomNumber + ".";
            conversation.sentences[2].words = "I bet you can go even farther.  Keep trying!";
        }
    }
}
