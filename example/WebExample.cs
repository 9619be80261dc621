/*
 * Only sets and reads properties; no request is sent. Every value printed is either a constructor
 * default or a value assigned just before it is printed.
 */
using System;
using ZENLETIX.SimplSharp.Library.Web.Common;
using ZENLETIX.SimplSharp.Library.Web.Http;
using ZENLETIX.SimplSharp.Library.Web.Https;

namespace Example
{
    /// <summary>
    /// The maker's web request classes have no caller in this program; this builds a request of
    /// each kind and the responses a caller would fill in, and prints them.
    /// </summary>
    public static class WebExample
    {
        public static void Run(Action<string> output)
        {
            HttpRequest request = new HttpRequest();
            // Printed before any assignment, to show what the constructor leaves in Content.
            output(string.Format("new HttpRequest: Content = \"{0}\"", request.Content));
            request.Content = "{\"jsonrpc\":\"2.0\",\"method\":\"get\",\"params\":{\"param\":\"FirmwareVersion\",\"fmt\":\"str\"}}";
            request.UserState = "processor1";
            output(string.Format("HttpRequest: Content = {0}, UserState = {1}", request.Content, request.UserState));

            HttpsRequest secure = new HttpsRequest();
            secure.Content = "name=Lobby";
            secure.UserState = 2;
            output(string.Format("HttpsRequest: Content = {0}, UserState = {1}", secure.Content, secure.UserState));

            HttpResponse response = new HttpResponse();
            output(string.Format("new HttpResponse: Success = {0}, Code = {1}", response.Success, response.Code));
            response.Success = true;
            response.Code = 200;
            response.Data = "{\"FirmwareVersion\":\"1.0.0\"}";
            // Copying UserState across ties the response to its request in this example: this
            // response prints processor1, and the failed one below prints 2.
            response.UserState = request.UserState;
            output(string.Format("HttpResponse: Success = {0}, Code = {1}, Data = {2}, UserState = {3}", response.Success, response.Code, response.Data, response.UserState));

            // Success is never set on this response, so its line prints the constructor's default
            // next to Code 404.
            HttpResponse failed = new HttpResponse();
            failed.Code = 404;
            failed.ErrorMessage = "Not Found";
            failed.UserState = secure.UserState;
            output(string.Format("HttpResponse: Success = {0}, Code = {1}, ErrorMessage = {2}, UserState = {3}", failed.Success, failed.Code, failed.ErrorMessage, failed.UserState));
        }
    }
}
