<%@ Control Language="C#" AutoEventWireup="true" Inherits="Planet.Torvovel.TimeClock.Web.UI.Shared.SilverlightMinWidthResizer" %>
<style type="text/css">
    html, body, form, #silverlightHost { height: 100%; margin: 0; overflow: auto; }
    #silverlightHost { min-width: 1024px; }
</style>
