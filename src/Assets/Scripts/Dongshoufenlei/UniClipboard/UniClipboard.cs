/*
 * Static clipboard facade whose SetText and GetText forward to one IBoard picked on first use. On
 * Android it calls a Java class, and on every other platform it uses Unity's system copy buffer.
 */
using UnityEngine;

public class UniClipboard {

		public static void SetText(string str)
		{
			Debug.Log ("SetText");
				board.SetText (str);
		}
		
		public static string GetText()
		{
				return board.GetText ();
		}

		private static IBoard board
		{
				get {
						if (_board == null) {
								// The platform is checked only once, and the board is cached in
								// _board for every later call.
								_board = Application.platform == RuntimePlatform.Android ? (IBoard)new AndroidBoard () : new EditorBoard ();
						}
						return _board;
				}
		}
		private static IBoard _board;
}

class EditorBoard : IBoard
{
		public void SetText(string str)
		{
				GUIUtility.systemCopyBuffer = str;
		}
		public string GetText()
		{
				return GUIUtility.systemCopyBuffer;
		}
}

class AndroidBoard : IBoard
{
		public void SetText(string str)
		{
			Debug.Log ("Set Text At AndroidBoard: " + str);
				cb.CallStatic ("setText", str);
		}
		
		public string GetText()
		{
				return cb.CallStatic<string> ("getText");
		}
		
		/// <summary>
		/// The Java class is looked up when the board is created, and its static setText and
		/// getText do the work.
		/// </summary>
		private AndroidJavaClass cb = new AndroidJavaClass ("jp.ne.donuts.uniclipboard.Clipboard");
}
