/*
 * Builds a character's dialogue about the game's version. The level creator is cached in Awake,
 * and each time the object is enabled the conversation's sentences are rebuilt from the version
 * checker's values. An outdated client gets an important multi-line notice, a latest version of −1
 * gets a one-line message, and otherwise a note that the build is current is used.
 */
using System;
using UnityEngine;

[Serializable]
public class Versionia : MonoBehaviour
{
	[NonSerialized]
	public static string fontColor = "#ab5d93";
	public Conversation conversation;
	public TalkingPoint talkingPoint;
	public LevelCreator levelCreator;
	public WWW www;

	public Versionia()
	{
	}

	public virtual void Awake()
	{
		levelCreator = LevelCreator.GetLevelCreator();
	}

	public virtual void OnEnable()
	{
		PrepareConversation();
	}

	public virtual void PrepareConversation()
	{
		// Clearing first means that enabling the object repeatedly does not pile up duplicate
		// sentences.
		conversation.sentences.Clear();
		// Checked before the −1 case, so −1 only selects the offline line when the client is not
		// counted as outdated.
		if (ClientIsOutdated())
		{
			conversation.sentences.Add(CreateSentence(5, "A new version of Tallowmere is available in another dimension..."));
			conversation.sentences.Add(CreateSentence(5, "But don't tell her that; she'd probably get upset."));
			conversation.sentences.Add(CreateSentence(5, "You're using version " + levelCreator.versionChecker.thisVersion + ".  Version " + levelCreator.versionChecker.latestVersion + " has been released."));
			conversation.sentences.Add(CreateSentence(5, "Anyway, please visit www.downloads.example to download."));
			// Only the outdated branch marks the conversation as important, before
			// CheckForImportance reads the flag.
			conversation.isImportant = true;
		}
		else if (levelCreator.versionChecker.latestVersion == -1)
		{
			conversation.sentences.Add(CreateSentence(5, "I wish this dungeon had Internet access."));
			conversation.isImportant = false;
		}
		else
		{
			conversation.sentences.Add(CreateSentence(5, "Cellular reception isn't great down here, but..."));
			conversation.sentences.Add(CreateSentence(7, "According to my feed, this is the latest version of Tallowmere."));
			conversation.sentences.Add(CreateSentence(6, "I'll let you know when a new build is out."));
			conversation.isImportant = false;
		}
		conversation.CheckForImportance();
	}

	public virtual bool ClientIsOutdated()
	{
		// Outdated means strictly older; equal versions count as current.
		return levelCreator.versionChecker.latestVersion > levelCreator.versionChecker.thisVersion;
	}

	public virtual ConversationSentence CreateSentence(int vocalPlays, string words)
	{
		// The number of vocal plays comes from the caller, and the same talking point is attached
		// to every sentence.
		ConversationSentence conversationSentence = new ConversationSentence();
		conversationSentence.vocalPlays = vocalPlays;
		conversationSentence.words = words;
		conversationSentence.talkingPoint = talkingPoint;
		return conversationSentence;
	}

	public virtual void Main()
	{
	}
}
