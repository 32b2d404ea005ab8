<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.OE_manager_SOLLAZO_Team_SOLLAZO_Team_DataView" %>
