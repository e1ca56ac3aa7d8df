// Stands in for the game's receipt verification service (InAppHandler.verifyReceiptForAndroid posts a
// Google Play receipt to it): a small HTTP server on 127.0.0.1 that answers every request with
// {"status_code":"002"}, i.e. not verified. Point the game at it with RECEIPT_VERIFY_URL = Url.
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class ReceiptVerifyServer
{
	HttpListener listener = new HttpListener();

	public string Url { get; private set; }

	public ReceiptVerifyServer (int port)
	{
		Url = "http://127.0.0.1:" + port + "/inapp/index.php/api/inapp/verify";
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start ()
	{
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop ()
	{
		listener.Stop();
	}

	async Task Serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync();
			} catch (HttpListenerException) {
				return;
			} catch (System.ObjectDisposedException) {
				return;
			}
			byte[] answer = Encoding.UTF8.GetBytes("{\"status_code\":\"002\"}");
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(answer, 0, answer.Length);
			context.Response.Close();
		}
	}
}
