// Stand-in for the game's score server, which can't be had here. It listens on 127.0.0.1 (port from
// its first argument) and takes the game's level posts: POST .../send-level-data/data/{level} with
// Basic authorization and the form field "level" answers with JSON naming the level and how many
// submissions it now holds for it. It accepts any Host header, the game's own among them.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class Program
{
	private const string LEVEL_ROUTE = "/send-level-data/data/";

	private static Dictionary<string, int> sSubmissions = new Dictionary<string, int>();

	public static void Main(string[] _args)
	{
		WebApplication _app = WebApplication.CreateBuilder().Build();
		_app.Run(Handle);
		_app.Run("http://127.0.0.1:" + _args[0]);
	}

	private static async Task Handle(HttpContext _context)
	{
		string _path = _context.Request.Path.Value;
		int _route = _path.IndexOf(LEVEL_ROUTE);
		if (_context.Request.Method != "POST" || _route < 0)
		{
			_context.Response.StatusCode = StatusCodes.Status404NotFound;
			return;
		}
		if (!IsBasicAuthorization(_context.Request.Headers.Authorization.ToString()))
		{
			_context.Response.Headers.WWWAuthenticate = "Basic";
			_context.Response.StatusCode = StatusCodes.Status401Unauthorized;
			return;
		}
		string _level = _path.Substring(_route + LEVEL_ROUTE.Length);
		IFormCollection _form = await _context.Request.ReadFormAsync();
		if (_form["level"].ToString() != _level)
		{
			_context.Response.StatusCode = StatusCodes.Status400BadRequest;
			await _context.Response.WriteAsync("form field level must name the level " + _level);
			return;
		}
		int _count;
		lock (sSubmissions)
		{
			sSubmissions.TryGetValue(_level, out _count);
			sSubmissions[_level] = ++_count;
		}
		await _context.Response.WriteAsJsonAsync(new Dictionary<string, object> { { "level", _level }, { "submissions", _count } });
	}

	/// <summary>
	/// "Basic " and the base64 of "user:password".
	/// </summary>
	private static bool IsBasicAuthorization(string _header)
	{
		if (!_header.StartsWith("Basic "))
		{
			return false;
		}
		try
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(_header.Substring(6))).Contains(":");
		}
		catch (FormatException)
		{
			return false;
		}
	}
}
