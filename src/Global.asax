<%@ Application Codebehind="Global.asax.cs" Inherits="BridaRia.WebApiApplication" Language="C#" %>
