<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_empLogin_CheckCode" %>
