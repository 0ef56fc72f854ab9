/*
 * Lazily created singleton around Everyplay.SharedInstance. Its init copies the client credentials
 * onto the shared instance and resets startedDelegate. ThumbnailReadyAtFilePathDelegate records
 * the latest thumbnail path. The recording, playback and metadata methods have empty bodies,
 * HasVideo returns false, and Show and ShowThumbmail only write log lines.
 */
using System;


using UnityEngine;
using GALBENO;

namespace GALBENO
{
	public class EveryplayBH
	{
		static private EveryplayBH singleton;
		static public EveryplayBH Singleton
		{
			get
			{
				if(singleton == null)
				{
					singleton = new EveryplayBH();
				}
				return singleton;
			}
		}

		public void init( string ClientID, string ClientSecret, string redirectURI)
		{
            Everyplay.SharedInstance.clientId = ClientID;
            Everyplay.SharedInstance.clientSecret = ClientSecret;
            Everyplay.SharedInstance.redirectURI = redirectURI;

            startedDelegate = false;
		}

		public void startRecord()
		{

		}

        public void pauseRecord()
        {
            
        }

        public void resumeRecord()
        {
            
        }

        public void stopRecord()
        {
            
        }

        public void playLastRecord()
        {

        }

        public void SetMetaData(string key,object value)
        {

        }

		public void Show()
		{
			Debug.Log("Show");
		}

		string thumbnailPath;
		public void ShowThumbmail(Action<Texture2D> success, Action<string> fail)
		{
			// Logs the path stored by ThumbnailReadyAtFilePathDelegate, which is null until that
			// method has run.
			Debug.Log("Current Thumbnail "+thumbnailPath);
			if(thumbnailPath != null)
			{
			}
		}

		public bool HasVideo()
		{
			return false;
		}

        bool recording = false;
        bool recordingDone = false;
        bool startedDelegate;
        


        public void ThumbnailReadyAtFilePathDelegate(string path)
        {
			Debug.Log("Everyplay Receive Thumbnail "+path);
            // Overwrites any earlier path, so only the latest thumbnail is kept.
            thumbnailPath = path;
        }
	}
}
