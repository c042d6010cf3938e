<%@ Application Language="C#" Inherits="Planet.Torvovel.TimeClock.Web.UI.Global" %>
