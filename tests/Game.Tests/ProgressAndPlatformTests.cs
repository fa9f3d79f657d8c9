/*
 * Checks start-up and what the game sends out: signing in to the platform, loading and saving
 * progress, posting a highscore over real HTTP and reporting achievements. The highscore goes to
 * LoopbackServer, a one-request HTTP server on a local port, because WWW_BASE_URL points at it
 * while the request is built. The test then runs frames until the coroutines finish and compares
 * the raw request text. Progress that cannot be read stops start-up at a retry message, and
 * confirming it loads again.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ProgressAndPlatformTests : GameTestBase
{
	[Fact]
	public void TheStartSignsInAndLoadsAndHighscoresReachPlatformAndServer()
	{
		StartGame();
		Assert.Contains("Platform: signed in as LocalPlayer", Log);
		Assert.Contains("Game progress loaded", Log);
		Assert.Equal(new int[] { 1, 2, 3, 4, 5, 6 }, GameProgressManager.Instance.GetSelectedCards(TrackType.Argentina));

		string _request;
		using (LoopbackServer _server = new LoopbackServer())
		{
			// WWW reads the variable when a request is built, so it is set only around
			// SendHighscore and cleared before any other request is made.
			Environment.SetEnvironmentVariable("WWW_BASE_URL", _server.Url);
			CommunicationManager.Instance.SendHighscore("LocalPlayer", TrackType.Finland, 61234);
			Environment.SetEnvironmentVariable("WWW_BASE_URL", null);
			// At most 500 frames with 10 ms pauses, about 5 s, so the real request and its reply
			// can finish while the coroutine waits on them.
			for (int i = 0; i < 500 && EngineHost.CoroutinesRunning; i++)
			{
				EngineHost.RunFrame(FRAME_TIME);
				Thread.Sleep(10);
			}
			_request = _server.Request;
		}
		// Only scheme, host and port were redirected, so the path and the Host header stay those
		// of the game's URL.
		Assert.StartsWith("POST /json-portlet/api/secure/jsonws/game/send-level-data/data/1 HTTP/1.1", _request);
		Assert.Contains("Host: www.scoreserver.example", _request);
		Assert.Contains("Authorization: Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("gameapp@scoreserver.example:YOUR_POST_PASSWORD")), _request);
		// The body is the url-encoded form fields.
		Assert.EndsWith("\r\n\r\nlevel=1&name=LocalPlayer&time=61234", _request);
		// The server's JSON reply reaches the game's log.
		Assert.Contains("Message posted successfully: { {\"level\":\"1\"} }", Log);

		CommunicationManager.Instance.OpenLeaderboard(TrackType.Finland);
		// The platform's leaderboard holds the score that was sent.
		Assert.Contains("Platform leaderboard Finland: LocalPlayer 61234 ms", Log);
	}

	[Fact]
	public void AnAchievementFractionReachesThePlatformAsAPercentage()
	{
		StartGame();
		CommunicationManager.Instance.ResetAchievements();
		// A fraction of 0.25 reaches the platform as 25%.
		AchievementManager.Instance.RegisterAchievement(AchievementType.AchievementType_PerfectTimings, 0.25f);
		CommunicationManager.Instance.OpenAchievements();
		Assert.Contains("achievement_perfect_timings: 25%", Log);
	}

	[Fact]
	public void SavedProgressLoadsAgain()
	{
		StartGame();
		GameProgressManager _progress = GameProgressManager.Instance;
		_progress.SetCardUnlocked(10);
		_progress.PerfectTimings = 7;
		_progress.MusicEnabled = false;
		CommunicationManager.Instance.SaveGame();

		// The values are changed after saving, so the load can be seen to restore them.
		_progress.PerfectTimings = 0;
		_progress.MusicEnabled = true;
		CommunicationManager.Instance.LoadGame();
		Assert.Equal(7, _progress.PerfectTimings);
		Assert.False(_progress.MusicEnabled);
		// Loading also applies the music setting to the audio controller.
		Assert.False(AudioController.Instance.musicEnabled);
		Assert.True(_progress.IsCardUnlocked(10));
	}

	[Fact]
	public void UnreadableProgressAsksToRetryAndConfirmingLoadsAgain()
	{
		// The text is valid JSON but not an object, so the stored progress cannot be read.
		PlayerPrefs.SetString("GameProgress", "[1, 2]");
		Application.LoadLevel("Initial");
		// Within 20 frames start-up never reaches the menu, and the starting cards stay locked.
		Assert.False(EngineHost.RunUntil(delegate { return Application.loadedLevelName == "Menu"; }, FRAME_TIME, 20));
		Assert.False(GameProgressManager.Instance.IsCardUnlocked(1));
		MessageScreen _message = GameObject.Find("UI Root (2D)/Screens/MessageScreen").GetComponent<MessageScreen>();
		Assert.Equal("Your progress could not be loaded.", _message.TextLabel.text);
		Assert.Equal("Retry", _message.ButtonLabel.text);

		// Readable progress stored before confirming is what the retry loads.
		PlayerPrefs.SetString("GameProgress", "{\"MusicEnabled\":true,\"PerfectTimings\":3,\"UnlockedCards\":[11]}");
		_message.Confirm();
		RunUntilLevel("Menu");
		Assert.Equal(3, GameProgressManager.Instance.PerfectTimings);
		Assert.True(GameProgressManager.Instance.IsCardUnlocked(11));
		// The starting card 1 is unlocked along with the stored card 11.
		Assert.True(GameProgressManager.Instance.IsCardUnlocked(1));
	}

	/// <summary>
	/// Takes one HTTP request on loopback, keeps its text and answers it with a small JSON body.
	/// </summary>
	private class LoopbackServer : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system pick a free port; Url reads it back after Start.
		/// </summary>
		private TcpListener mListener = new TcpListener(IPAddress.Loopback, 0);
		private Task<string> mRequest;

		public LoopbackServer()
		{
			mListener.Start();
			// Serving starts at once, so the listener is already accepting before any request is
			// sent.
			mRequest = Serve();
		}

		public string Url
		{
			get { return "http://127.0.0.1:" + ((IPEndPoint)mListener.LocalEndpoint).Port; }
		}

		public string Request
		{
			// Waits at most 5 s; the empty string then makes the asserts fail instead of the test
			// hanging.
			get { return mRequest.Wait(5000) ? mRequest.Result : ""; }
		}

		private async Task<string> Serve()
		{
			using (TcpClient _client = await mListener.AcceptTcpClientAsync())
			using (NetworkStream _stream = _client.GetStream())
			{
				string _request = "";
				byte[] _buffer = new byte[4096];
				// Starts at 1 so the loop is entered; a read of 0 means the client has closed the
				// connection.
				int _read = 1;
				while (_read > 0 && !IsComplete(_request))
				{
					_read = await _stream.ReadAsync(_buffer, 0, _buffer.Length);
					_request += Encoding.UTF8.GetString(_buffer, 0, _read);
				}
				string _body = "{\"level\":\"1\"}";
				// Connection: close tells the client not to reuse the connection, since this
				// server answers only once.
				byte[] _response = Encoding.UTF8.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + _body.Length + "\r\nConnection: close\r\n\r\n" + _body);
				await _stream.WriteAsync(_response, 0, _response.Length);
				return _request;
			}
		}

		/// <summary>
		/// The request counts as complete once the blank line after the headers is seen and at
		/// least Content-Length characters follow it, or any number when that header is absent;
		/// with Content-Length: 35 and the headers ending at index 200, the text must be at least
		/// 239 long.
		/// </summary>
		private static bool IsComplete(string _request)
		{
			int _headersEnd = _request.IndexOf("\r\n\r\n");
			Match _length = Regex.Match(_request, "Content-Length: (\\d+)", RegexOptions.IgnoreCase);
			return _headersEnd >= 0 && _request.Length - _headersEnd - 4 >= (_length.Success ? int.Parse(_length.Groups[1].Value) : 0);
		}

		public void Dispose()
		{
			mListener.Stop();
		}
	}
}
