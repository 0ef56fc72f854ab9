/*
 * Plain data holder for a player. Id, name, score and the online flag are stored as set, while
 * first name, picture URL, world and level are derived from them on each read.
 */
using UnityEngine;
using System;

public class DaldeVelAvatar
{
    private string id;
    private string name;
    private string imagePath;
    private int score;
    private bool isOnline;

    public DaldeVelAvatar()
    {

    }

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    /// <summary>
    /// Returns the text before the first space; for example, "Ana Maria Silva" gives "Ana". A null
    /// name or a name without a space is returned as is, and a leading space gives an empty string.
    /// </summary>
    public string FirstName
    {
        get
        {
            if (name != null && Name.Contains(" "))
            {
                string[] nameParts = name.Split(' ');
                string firstPart = nameParts[0];
                return firstPart;
            }
            else
            {
                return name;
            }
        }
    }

    public string ImagePath
    {
        get
        {
            // A null or empty id yields an empty string instead of a URL.
            if (string.IsNullOrEmpty(id))
            {
                return string.Empty;
            }

            // Builds the Facebook Graph picture address from the id.
            return string.Format("https://graph.facebook.com/{0}/picture", Id);
        }
    }

    public int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
        }
    }

    public int Level
    {
        get
        {
            // ConvertScoreToWorldLevel returns an array: index 1 is read as the level and index 0
            // as the world. The conversion runs again on every read of either property.
            return (DaldeVelSagaSocialFacade.ConvertScoreToWorldLevel(score))[1];
        }
    }

    public int World
    {
        get
        {
            return (DaldeVelSagaSocialFacade.ConvertScoreToWorldLevel(score))[0];
        }
    }

    public bool IsOnline
    {
        get
        {
            return isOnline;
        }
        set
        {
            isOnline = value;
        }
    }
}
