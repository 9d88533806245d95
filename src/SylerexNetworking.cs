using System;

public class SylerexNetworking
{
    public class Updater
    {
        public Tuple<bool, string> CheckVersion(string url, string current_version)
        {
            bool update_available;

            string response;
            using (System.Net.WebClient client = new System.Net.WebClient())
                response = client.DownloadString(url);
            // Line breaks are stripped, so a trailing newline (LF or CRLF) in the version text
            // does not break the comparison.
            response = response.Replace("\r", string.Empty).Replace("\n", string.Empty);

            // Any difference counts as an update, including an older remote version.
            if (current_version != response)
            {
                update_available = true;
            }
            else
            {
                update_available = false;
            }

            return Tuple.Create(update_available, response);
        }
    }
}
