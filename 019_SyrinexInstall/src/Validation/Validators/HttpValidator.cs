/*
 * Checks that a URL answers a GET request sent with the current Windows credentials. The response
 * body is read in full and discarded. Every failure is rethrown as an Exception with a
 * tab-indented message, including an empty URL, a malformed URI or an error HTTP status. The
 * method therefore only ever returns true.
 */
using System;
using System.Net;
using System.IO;

namespace Syrinex.Install.Validation.Validators
{
    internal class HttpValidator
    {
        #region Internal Methods

        internal static bool ValidateHttpRequest(string webUrl)
        {
            try
            {
                //Verify that the Url was specified
                if (String.IsNullOrEmpty(webUrl))
                {
                    throw new Exception("Server URL was not specified");
                }

                //Initialize HTTP Web Request object
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(webUrl);
                request.Method = "GET";
                request.PreAuthenticate = true;
                // DefaultCredentials come from the current security context, so under the caller's
                // Impersonator the request authenticates as the impersonated account.
                request.Credentials = CredentialCache.DefaultCredentials;

                //Set HTTP Web Response
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                //Read Response Stream
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                string data = reader.ReadToEnd();
                }
                }
            }
            catch (WebException exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tStatus: {1}\r\n\tError Description: {2}", exc.GetType(), exc.Status.ToString(), exc.Message));
            }
            catch(Exception exc)
            {
                throw new Exception(string.Format("\tError Type: {0}\r\n\tError Description: {1}", exc.GetType(), exc.Message));
            }

            return true;
        }

        #endregion
    }
}
