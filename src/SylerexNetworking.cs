using System;

public class SylerexNetworking
{
    public class Updater
    {
        public Tuple<bool, string> CheckVersion(string url, string current_version)
        {
            System.Net.WebClient client = new System.Net.WebClient();
            bool update_available;

            var response = client.DownloadString(url);
            // Only "\n" is stripped, so a trailing newline in the version text does not break the
            // comparison.
            response = response.Replace("\n", string.Empty);

            // Any difference counts as an update, including an older remote version; a leftover
            // "\r" from CRLF text also makes equal versions differ.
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
