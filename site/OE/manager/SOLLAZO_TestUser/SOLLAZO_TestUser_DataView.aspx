<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_TestUser_SOLLAZO_TestUser_DataView" %>
