/*
 * Adds to MainWindow two visual-tree search helpers, a click handler that opens the new-model
 * window, and StoreCanIDs. StoreCanIDs posts the IDs of grid rows on port "CAN-V" for the locally
 * stored car model to an endpoint built from the BaseURL and AddVehicleCanIdURL app settings. It
 * authenticates with the bearer token in _sessionUser. Errors raised inside its try block are
 * shown in a message box instead of propagating to the caller.
 */
using AutoUpdaterDotNET;
using CAN_Master.Helpers;
using CAN_Master.Models;
using CAN_Master.Resources;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CAN_Master
{
    public partial class MainWindow : MetroWindow
    {
        #region Fields


        #endregion Fields

        #region Methods

        /// <summary>
        /// Starts from the immediate parent, so child itself is never returned even when it is a T;
        /// returns null once a node with no parent is reached.
        /// </summary>
        private T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            if (parentObject is T parent)
            {
                return parent;
            }
            else
            {
                // Recursively traverse up the visual tree to find the parent
                return FindParent<T>(parentObject);
            }
        }

        /// <summary>
        /// Depth-first and pre-order: each child is tested before its descendants. So if child 0
        /// has a T grandchild and child 1 is itself a T, the grandchild under child 0 is returned.
        /// parent itself is never tested.
        /// </summary>
        private T FindFirstChild<T>(DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            // Iterate through all children recursively until we find a matching type
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                if (child != null && child is T)
                {
                    return child as T;
                }

                T childOfChild = FindFirstChild<T>(child);

                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            return null;
        }

        private async void NewModel_BTN_Click(object sender, RoutedEventArgs e)
        {
            // When the check fails, the click does nothing.
            if (IsInternetAvailable())
            {
                var AddNewModelScreen = new AddNewModel(this)
                {
                    Owner = this
                };
                AddNewModelScreen.Show();
            }
        }

        /// <summary>
        /// Does nothing when there is no local car data or the grid has no rows.
        /// </summary>
        private async Task StoreCanIDs()
        {
            CarData carData = await SessionHelper.CheckLocalCarData();
            if (carData != null && dataGridItems.Count > 0)
            {
                string url = ConfigurationManager.AppSettings.Get("BaseURL").ToString();
                string method = ConfigurationManager.AppSettings.Get("AddVehicleCanIdURL").ToString();
                string autherizationToken = _sessionUser.Token;
                // Only rows whose Port is exactly "CAN-V" are sent; if none match, an empty list
                // is still posted.
                List<string> itemIDs = dataGridItems.Where(x => x.Port == "CAN-V").Select(o => o.ID).ToList();
                VehicleCanIdsDTO vehicleCanIdsDTO = new VehicleCanIdsDTO()
                {
                    CarModelId = carData.CarModel.id,
                    CanIds = itemIDs,
                };

                // Initialize an HttpClient instance
                using HttpClient httpClient = new HttpClient
                {
                    BaseAddress = new Uri(url)
                };

                try
                {
                    // This setting is process-wide and also affects other
                    // ServicePointManager-based connections.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", autherizationToken);
                    var content = new StringContent(JsonConvert.SerializeObject(vehicleCanIdsDTO), Encoding.UTF8, "application/json");

                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    var response = await httpClient.PostAsync(method, content);
                    // Turns a non-success status into an exception, so it reaches the catch below
                    // and is shown to the user.
                    response.EnsureSuccessStatusCode();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "CAN IDs not stored");
                }
            }
        }

        #endregion Methods
    }
}
