using System;

namespace WebDataDL
{
    /// <summary>
    /// The WebDataDL class allows a program to obtain hypertext data from a
    /// specified URL address if such data is available.
    /// 
    /// Behavior:        
    ///   - Download() Returns a bytes array containing
    ///     hypertext data from a given URL or null if such is not available.
    /// 
    /// CONSTRUCTOR: 
    ///   The constructor of this class takes no inputs. Instead it defines a
    ///   dummy object.
    /// </summary>
    public class WebDataDL
    {
        public String Version { get { return "V1.0 05/09/20/10"; } }

        /// <summary>
        /// This is the default constructor for this class. It takes no parameters
        /// and instead defines a dummy object.
        /// </summary>
        public WebDataDL()
        { }

        /// <summary>
        /// The Download() method attempts to obtain content from a web page with
        /// given address and to save said data in a bytes array. The method
        /// returns this bytes array to the caller or returns null to show
        /// content from said URL is not available.
        /// </summary>
        /// <param name="address">
        /// The URL address to the web page from which to obtain data
        /// </param>
        /// <returns>
        /// Returns a bytes array with data from the specified URL if such is
        /// available, otherwise returns null.
        /// </returns>
        public Byte[] Download(String address)
        {
            Byte[] data;
            try 
            { 
                // The using block disposes the client even when DownloadData throws, before the
                // catch runs.
                using (System.Net.WebClient myClient = new System.Net.WebClient())
                {
                    // DownloadData blocks the calling thread until the whole response is read, so
                    // on a Windows Forms UI thread the form stops responding meanwhile.
                    data = myClient.DownloadData(address);
                }
            } 
            catch 
            { 
                // Every failure, including a null or malformed address and network errors, ends
                // here, so callers see only null and cannot tell the causes apart.
                return null;
            }

            return data;
        }
    }
}
