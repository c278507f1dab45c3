/*
 * Builds records of time worked in a helper (a file, app or site) and uploads them to a web API
 * through a background task queue; it also checks login data and the app version against the same
 * API. The constructor starts the queue, and WaitForAllTasks ends it. SendWorkingTimeAsync builds
 * a PostModel and skips it if an equal one is in a short history of recent posts. Otherwise it
 * reads the current user settings to choose how to sign in and queues the upload. The checking
 * methods call the API directly and wait for the reply.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TracingApp.Contracts.Services;
using TracingApp.Enums;
using TracingApp.Infrastructure;
using TracingApp.Models;
using TracingApp.WebApi;

namespace TracingApp.Services
{
    public class SendHoursService
    {
        private readonly UserSettingsService _userSettingsService;
        /// <summary>
        /// Created and started in the constructor, so AddTask can be called as soon as the service
        /// exists.
        /// </summary>
        private readonly TaskQueue _taskQueue;
        /// <summary>
        /// Holds the most recently queued posts, at most 60, so that a post equal to one of them
        /// (by Equals) is not sent again.
        /// </summary>
        private readonly ConcurrentQueue<PostModel> _sendingHistory;
        private readonly IExtendedLoggingService _extendedLoggingService;

        public SendHoursService(UserSettingsService userSettingsService,
            IExtendedLoggingService extendedLoggingService)
        {
            _userSettingsService = userSettingsService;
            _extendedLoggingService = extendedLoggingService;
            _sendingHistory = new ConcurrentQueue<PostModel>();
            _taskQueue = new TaskQueue();
            _taskQueue.RunTaskQueue();
        }

        /// <summary>
        /// Passes on to FinishTaskQueue on the queue started in the constructor; call it once no
        /// further sends are expected.
        /// </summary>
        public void WaitForAllTasks()
        {
            _taskQueue.FinishTaskQueue();
        }

        /// <summary>
        /// Returns without waiting for the upload. It also returns silently, with no callback, when
        /// the post is a duplicate or no settings exist; errorMessage is set only when an exception
        /// is thrown here.
        /// </summary>
        public void SendWorkingTimeAsync(HelperType helperType,
            DateTime date, decimal amount, string info1, string info2, string info3, string info4, string externalId,
            Action<double> onSuccessAction, Action<string> onFailureAction, out string errorMessage)
        {
            errorMessage = null;

            try
            {
                var postModel = new PostModel
                {
                    Amount = amount,
                    Date = date,
                    HelperInfo1 = info1,
                    HelperInfo2 = info2,
                    HelperInfo3 = info3,
                    HelperInfo4 = info4,
                    HelperType = helperType,
                    ExternalId = externalId,
                    ExternalClientInfo = GenerateExternalClientInfo()
                };
                postModel.HelperInformation = new HelperInfoModel[] {};

                var helperInformationList = new List<HelperInfoModel>();
                // Only info1, plus info2 for Pdf, becomes helper information; info3 and info4
                // travel only as fields of the post. A type not listed leaves the array empty.
                switch (helperType)
                {
                    case HelperType.Excel:
                    case HelperType.Word:
                    case HelperType.Comparer:
                    case HelperType.Custom:
                        helperInformationList.Add(new HelperInfoModel
                        {
                            Info = info1,
                            InfoType = HelperInfoType.FileName
                        });
                        break;
                    case HelperType.MsTeams:
                        helperInformationList.Add(new HelperInfoModel
                        {
                            Info = info1,
                            InfoType = HelperInfoType.Name
                        });
                        break;
                    case HelperType.WebSite:
                        helperInformationList.Add(new HelperInfoModel
                        {
                            Info = info1,
                            InfoType = HelperInfoType.Name
                        });
                        break;
                    case HelperType.OneNote:
                        helperInformationList.Add(new HelperInfoModel
                        {
                            Info = info1,
                            InfoType = HelperInfoType.Name
                        });
                        break;
                    case HelperType.Pdf:
                        helperInformationList.Add(new HelperInfoModel
                        {
                            Info = info1,
                            InfoType = HelperInfoType.FileName
                        });
                        // A Pdf post whose info2 is empty or null gets a single FileName entry and
                        // no FilePath entry.
                        if (!string.IsNullOrEmpty(info2))
                        {
                            helperInformationList.Add(new HelperInfoModel
                            {
                                Info = info2,
                                InfoType = HelperInfoType.FilePath
                            });
                        }
                        break;
                }
                postModel.HelperInformation = helperInformationList.ToArray();

                // The duplicate check runs before the settings are read, so a post dropped for
                // missing settings is still recorded, and an identical retry is skipped while it
                // remains in the history.
                if (_sendingHistory.Any(x => x.Equals(postModel)))
                {
                    return;
                }
                _sendingHistory.Enqueue(postModel);
                // On the 61st entry the oldest is removed, keeping the history at 60.
                if (_sendingHistory.Count > 60)
                    _sendingHistory.TryDequeue(out _);

                var settings = _userSettingsService.GetCurrentUserSettings();

                if (settings == null)
                {
                    return;
                }

                WebApiClient webApiClient;
                // An empty WindowsUser means login and password are used; otherwise the client
                // signs in by Windows user alone.
                if(string.IsNullOrEmpty(settings.WindowsUser))
                    webApiClient = new WebApiClient(settings.ApiUrl, settings.Login, settings.Password)
                        {WebApiControllerUrl = "api/"};
                else
                    webApiClient = new WebApiClient(settings.ApiUrl, settings.WindowsUser)
                    {WebApiControllerUrl = "api/"};

                var logDate = DateTime.Now;
                // The post is started here and handed to the queue; this method returns without
                // waiting, and upload outcomes never reach errorMessage: the queue hands them to
                // onSuccessAction, with the amount, or to onFailureAction.
                var response = webApiClient
                    .PostAsync("helpers/", postModel);

                // logDate is the time of the call, captured before queuing, so it does not shift
                // with queue delay.
                var sendTimeHelperTask = new SendToApiTask(webApiClient.DisposeAfter(response), logDate,
                    () => onSuccessAction?.Invoke((double)amount), onFailureAction);
                // From here the queue owns the task, and it reports the result through the
                // callbacks.
                _taskQueue.AddTask(sendTimeHelperTask);

            }
            catch (Exception ex)
            {
                // Covers only failures raised while building or queuing, not the upload itself.
                errorMessage = ex.Message;
            }
        }

        private string GenerateExternalClientInfo()
        {
            var version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return $"DESKTOP:{version}";
        }

        /// <summary>
        /// Returns true only when GetUserInfo succeeds with these values; blank input, a failed
        /// response or any exception gives false.
        /// </summary>
        public bool AreCredentialsValid(string apiUrl, string login, string password)
        {
            if (string.IsNullOrWhiteSpace(apiUrl) 
                || string.IsNullOrWhiteSpace(login) 
                || string.IsNullOrWhiteSpace(password))
                return false;

            try
            {
                // The using declaration disposes the client when the try block ends, including on
                // the early return.
                using var client = new WebApiClient(apiUrl, login, password)
                    {WebApiControllerUrl = "api/"};
                var response = client.Get<UserInfoModel>("users/GetUserInfo");
                
                if (response.IsSuccess)
                    return true;
            }
            catch (Exception )
            {
            }

            return false;
        }

        /// <summary>
        /// Works like AreCredentialsValid but signs in by Windows user only, with the same false
        /// cases.
        /// </summary>
        public bool IsUserHashValid(string apiUrl, string windowsUser)
        {
            if (string.IsNullOrWhiteSpace(apiUrl) 
                || string.IsNullOrWhiteSpace(windowsUser)) return false;

            try
            {
                using (var client = new WebApiClient(apiUrl, windowsUser))
                {
                    client.WebApiControllerUrl = "api/";
                    var response = client.Get<UserInfoModel>("users/GetUserInfo");
                    
                    if (response.IsSuccess)
                        return true;
                }
              
            }
            catch (Exception )
            {
            }

            return false;
        }

        /// <summary>
        /// Picks the sign-in mode from the current settings as the send path does, then compares
        /// the local version with the server's.
        /// </summary>
        public string CheckCurrentVersion()
        {
            var settings = _userSettingsService.GetCurrentUserSettings();
            WebApiClient webApiClient;
            if(string.IsNullOrEmpty(settings.WindowsUser))
                webApiClient = new WebApiClient(settings.ApiUrl, settings.Login, settings.Password)
                    { WebApiControllerUrl = "api/" };
            else
                webApiClient = new WebApiClient(settings.ApiUrl, settings.WindowsUser)
                { WebApiControllerUrl = "api/" };

            var response = webApiClient.Get<string>("ToolsStatus/GetDesktopAppCurrentVersion");
            // Get returns a finished response, so the client can be disposed before the result is
            // read.
            webApiClient.Dispose();

            if (response.IsSuccess)
            {
                var localVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                var actualVersion = response.Result;

                if (localVersion == actualVersion)
                    return "You have the latest version.";
                return $"Your version is: {localVersion}. Current version is: {actualVersion}. Please update to latest version.";
            }

            // Returned whenever the version request does not succeed.
            return "Unable to check. Please contact MELMERIX.";
        }
    }
}
