<%@ WebService Language="C#" Class="Planet.Torvovel.TimeClock.Web.UI.Services.ImportService" %>
